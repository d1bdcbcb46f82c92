using System;

namespace Torritix.DCU.CLI.Operations
{
    /// <summary>
    /// CLI application fatal error delegate to handle
    /// passing the exception.
    /// </summary>
    /// <param name="error">Outputs the exception generated</param>
    public delegate void FatalError(Exception error);
}
