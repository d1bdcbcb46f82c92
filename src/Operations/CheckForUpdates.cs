using System;
using System.Collections.Generic;

using Torritix.Asimov.Update;

namespace Torritix.DCU.CLI.Operations
{
    /// <summary>
    /// Check for updates process delegate to handle completion logic
    /// or passing the results.
    /// </summary> 
    /// <param name="updates">Collection of TorritixUpdatePackageInfo.</param>
    public delegate void GetUpdatesComplete(List<TorritixUpdatePackageInfo> updates);

    /// <summary>
    /// Check for updates process delegate to handle cancellation
    /// or passing the exception.
    /// </summary>
    /// <param name="getUpdatesCancel">Outputs the exception generated</param>
    public delegate void GetUpdatesCancellation(Exception getUpdatesCancel);
}
