using System.Windows.Forms;

namespace Brividor.VelriTra
{
    /// <summary>
    /// Values 0 to 7 are positions within a row, so reordering members changes which field is read.
    /// </summary>
    enum CapRowParts
    {
        // [0] = Provincia cortoErrata
        // [1] = Comune
        // [2] = Localita
        // [3] = Indirizzo1
        // [4] = Indirizzo2
        // [5] = CAP
        // [6] = Annotazioni
        // [7] = Provincia o Region    
        ProvinceShort,
        City,
        Location,
        Address1,
        Address2,
        Cap,
        Notes,
        RegionProvince
    }
}
