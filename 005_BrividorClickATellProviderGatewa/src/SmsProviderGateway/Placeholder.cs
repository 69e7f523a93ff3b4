using System;

namespace Brividor.SmsProviderGateway {

    /// <summary>
    /// A field the suite can put in a message text; the gateway only keeps the list it is given.
    /// </summary>
    public class Placeholder {
    }

}
