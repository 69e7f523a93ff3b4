using System;

namespace Brividor.SmsProviderGateway {

    /// <summary>
    /// A gateway whose provider can tell the credit left on the account.
    /// </summary>
    public interface IProvidesBalance {
        SmsRequestResult QueryBalance();
    }

}
