using System;

namespace Brividor.VisitCustomFormsLibrary
{
    /// <summary>
    /// Tipo di confronto di un campo nella ricerca visite
    /// </summary>
    public enum SearchPatternType
    {
        StringContent,
        StringExact,
        StringBegins,
        StringEnds,
        StringEmptyOrNull,
        Bool,
        NumberEquals,
        NumberMoreThan,
        NumberMoreOrEqualThan,
        NumberLessThan,
        NumberLessOrEqualThan,
        NumberBetween,
        NumberBetweenOrEqual,
        DateTimeEquals,
        DateTimeAfter,
        DateTimeAfterOrEqual,
        DateTimeBefore,
        DateTimeBeforeOrEqual,
        DateTimeBetween,
        DateTimeBetweenOrEqual,
        IsNull,
        IsNotNull
    }

    /// <summary>
    /// Criterio di ricerca per una colonna della tabella del form (stessa posizione della colonna)
    /// </summary>
    public class SearchPatternField
    {
        // se false la colonna non entra nella ricerca
        public bool searchByThisField;

        // tipo di confronto
        public SearchPatternType type;

        // primo e secondo operando
        public object operator1;
        public object operator2;
    }
}
