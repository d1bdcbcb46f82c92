using System;

using Torritix.Asimov.Update;

namespace Torritix.DCU.CLI.Operations
{
	/// <summary>
	/// Apply updates process delegate to handle completion logic
	/// or passing the results.
	/// </summary>
	/// <param name="applyResult">Return the Updates Results</param>
	public delegate void ApplyUpdatesComplete( ExtendedUpdatesApplyResult applyResult );

	/// <summary>
	/// Apply updates process delegate to handle cancellation
	/// or passing the exception.
	/// </summary>
	/// <param name="applyUpdatesCancel">Outputs the exception generated</param>
	public delegate void ApplyUpdatesCancellation( Exception applyUpdatesCancel );
}
