using System;
using System.Data.SqlClient;

namespace Brividor.VisitCustomFormsLibrary
{
    /// <summary>
    /// Chiede all'host una connessione (chiusa) al database del dottore doctorIndex
    /// </summary>
    public delegate SqlConnection DBConnectionHandler(int doctorIndex);

    /// <summary>
    /// Legge le visite del paziente corrente nel database principale
    /// </summary>
    public delegate MainDatabaseVisitInfo[] MainDBCurrentPatientVisitsInfoHandler();

    /// <summary>
    /// Legge le informazioni di una visita nel database principale
    /// </summary>
    public delegate MainDatabaseVisitInfo MainDBVisitInfoHandler(int visitID);

    /// <summary>
    /// Chiede all'host la visita da cui copiare i campi; 0 se nessuna
    /// </summary>
    public delegate int OtherVisitHandler();

    /// <summary>
    /// Passa all'host il testo RTF generato dal form
    /// </summary>
    public delegate void RtfGenerationHandler(string rtf);

    /// <summary>
    /// Chiede all'host di impostare l'interlinea delle tabelle nel testo RTF
    /// </summary>
    public delegate string RtfTableSpaceHandler(string rtf);

    /// <summary>
    /// Carica dalla cartella del database il media formMediaIndex della visita; null se non esiste
    /// </summary>
    public delegate byte[] CustomFormMediaLoadHandler(string baseTableName, int doctorIndex, int visitID, int formMediaIndex, string extension);

    /// <summary>
    /// Salva nella cartella del database il media formMediaIndex della visita
    /// </summary>
    public delegate bool CustomFormMediaSaveHandler(byte[] mediaData, string baseTableName, int doctorIndex, int visitID, int formMediaIndex, string extension);

    /// <summary>
    /// Cancella dalla cartella del database il media formMediaIndex della visita
    /// </summary>
    public delegate bool CustomFormMediaDeleteHandler(string baseTableName, int doctorIndex, int visitID, int formMediaIndex, string extension);

    /// <summary>
    /// Collega un media del form all'archivio principale delle visite
    /// </summary>
    public delegate bool MediaLinkToMainArchiveHandler(CustomVisitMedia media);
}
