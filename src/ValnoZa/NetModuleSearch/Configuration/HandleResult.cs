using System;

namespace ValnoZa.NetModuleSearch.Configuration
{
    /// <summary>
    /// What a background job hands back to its completion handler: success, and the message
    /// to show (also on success) as an exception.
    /// </summary>
    public class HandleResult
    {
        public bool Result { get; set; }

        public Exception ExceptionDetails { get; set; }
    }
}
