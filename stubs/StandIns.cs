// Stand-ins for the services FindingWind talks to: registers the game server, the patch server and the Android side with the engine.
using com.pribenex.findingwind;

public static class StandIns
{
	public static void RegisterAll()
	{
		GameServer.Register();
		PatchServer.Register();
		GeneralActivity.Register();
		FaceBookService.Register();
		BillingActivity.Register();
		AdMobActivity.Register();
	}
}
