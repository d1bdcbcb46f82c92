using System;

using Torritix.Asimov.Update;

namespace Torritix.DCU.CLI.Operations
{
    /// <summary>
    /// Advanced driver restore (ADR) process delegate to handle completion logic
    /// or passing the results.
    /// </summary>
    /// <param name="adrResult">Return the ADR Results</param>
    public delegate void ADRComplete( DriverRestoreApplyResult adrResult );

    /// <summary>
    /// Advanced driver restore (ADR) process delegate to handle cancellation
    /// or passing the exception.
    /// </summary>
    /// <param name="adrCancel">Outputs the exception generated</param>
    public delegate void ADRCancellation( Exception adrCancel );
}
