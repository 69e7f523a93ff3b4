using System;

namespace Brividor.VisitCustomFormsLibrary
{
    /// <summary>
    /// Tipo di media associato alla visita
    /// </summary>
    public enum CustomVisitMediaType
    {
        Image,
        Audio,
        Video,
        Document,
        Other
    }
}
