using System.Runtime.CompilerServices;
using GameServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The module initializer runs before any test, so every server draw starts from seed 1.
/// </summary>
static class TestSetup
{
	// the server's draws repeat from test to test
	[ModuleInitializer]
	internal static void FixTheDraws() => CatTripServer.Seed = 1;
}
