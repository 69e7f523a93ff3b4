using System;
using System.Data.SqlClient;


namespace Brividor.VisitCustomFormsLibrary
{
    /// <summary>
    /// Dati sui media associati alla visita
    /// </summary>
    public class CustomVisitMedia
    {
        //id del database principale della visita
        public int databaseID;

        //Dati del media, null se non scaricati
        public byte[] mediaData;
        
        //Nome del media
        public string name;

        //Descrizione del media
        public string description;

        //Tipo di media
        public CustomVisitMediaType mediaType;
        
        //Nome del file (nulla se non esiste)
        public string fileName;

        //Parametro di classe
        public string customParameter;

        //Eventuale eccezione in caso di crash del programma esterno
        public Exception actionException;




        /// <summary>
        /// Text shown for the media, e.g. in lists.
        /// </summary>
        public override string ToString()
        {
            return name + " - " + description; 
        }

    }
}
