using System;
using Normal.Logs;

namespace Trace
{
    /// <summary>
    /// Shape of one error record: log type, time, message and source assembly.
    /// </summary>
    interface IError
    {
        //enum error type
        EventLogs.LogType logtype { get; set; }
        
        //error occur time
        DateTime ErrorTime { get; set; }

        //Message: detail data description
        string Message { get; set; }

        //error occur
        string ErrorAssembly { get; set; }
    }
}
