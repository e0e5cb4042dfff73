// Stand-in for the KakaoLink Unity plugin (Kakao): the Kakao service's side of a share; the link it receives is printed.
public class KakaoLink
{
	public static KakaoLink Instance { get; } = new KakaoLink();

	public void SendAppDataLink(string message, string appName, string executeUrl, string a, string b)
	{
		UnityEngine.Host.Print("[kakao] link: " + message + " | " + appName + " | " + executeUrl + (a + b != "" ? " | " + a + " | " + b : ""));
	}
}
