namespace OfflineVirUserAssemblyCSharp
{
	// Same physics and log under the names OfflineVirUserPhysicCore uses; the table state is shared.
	public class myProgram : global::AssemblyCSharp.myProgram {}

	public class BallStatLog : global::AssemblyCSharp.BallStatLog {}
}
