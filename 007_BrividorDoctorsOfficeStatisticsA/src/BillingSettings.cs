/*
 * Holds serializable option groups for billing reports, kept inside Options; field initializers
 * and constructors supply the defaults that remain when a saved file lacks a value.
 */
namespace Brividor.DoctorsOffice.StatisticsAndReports {
using System;
using System.Windows.Forms;

[Serializable]
public class Billing2Settings {
    public string artPrestazione;
    public string artBollo;
    public string total1 = "Prestazione €";
    public string total2 = "Prest. con Bollo €";
    public string total3 = "Importo Bollo €";
    public bool groupByDay = false;

    public Billing2Settings() {
        Advance = "Acconto";
        Remaining = "Saldo";
    }

    public string Advance {
        get;
        set;
    }

    public string Remaining {
        get;
        set;
    }
}

[Serializable]
public class Billing3Settings {
    public bool ShowHiddenTasks {
        get; set;
    }

    public string extraHeading;
    public bool showUnlinkedTaskCodes = true;
    public Billing3Settings() {
        ShowHiddenTasks = false;
    }
}

[Serializable]
public class BillingStatsSettings : Billing3Settings {
    /// <summary>
    /// Runs after the base constructor, so statistics settings start with ShowHiddenTasks true
    /// while Billing3Settings starts with it false.
    /// </summary>
    public BillingStatsSettings() {
        ShowHiddenTasks = true;
    }
}

}
