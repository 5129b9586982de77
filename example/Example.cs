// The start: does Unity's part and no more. It builds the scene, starts GameManager as Unity does
// and hands it the taps typed on standard input, one "Method [argument]" a line.
using Parse;
using UnityEngine;

public static class Example {
	/// <summary>
	/// Builds the scene with a GameManager for that config object and starts it; the tests use it too.
	/// </summary>
	public static void Start(string parseObjectID) {
		ParseClient.Initialize("program", "http://127.0.0.1:1337/parse/");

		GameObject.NewScene();
		new GameObject("PanelListMain").AddComponent<CanvasGroup>();
		new GameObject("Article1") { tag = "ArticlePanel" }.AddComponent<CanvasGroup>();
		new GameObject("Article2") { tag = "ArticlePanel" }.AddComponent<CanvasGroup>();
		new GameObject("btnMoreApp");

		GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		gameManager.ParseObjectID = parseObjectID;
		gameManager.gameObject.SendMessage("Start");
	}

	/// <summary>
	/// "notify MESSAGE" hands OneSignal a notification for the active app; any other line is sent to
	/// GameManager as a button's click would be.
	/// </summary>
	public static void Tap(string line) {
		string[] words = line.Split(' ', 2);
		if (words[0] == "notify") OneSignal.Receive(words.ElementAtOrDefault(1), true);
		else GameObject.Find("GameManager").SendMessage(words[0], words.ElementAtOrDefault(1));
	}

	private static void PrintScene() {
		foreach (string name in new[] { "PanelListMain", "Article1", "Article2" }) {
			Console.Write(name + (GameObject.Find(name).GetComponent<CanvasGroup>().alpha == 1f ? " shown, " : " hidden, "));
		}
		Console.WriteLine("btnMoreApp " + (GameObject.Find("btnMoreApp") == null ? "hidden" : "active"));
	}

	public static void Main(string[] args) {
		Start(args.ElementAtOrDefault(0));
		PrintScene();
		for (string line; (line = Console.ReadLine()) != null; ) {
			Tap(line);
			PrintScene();
		}
	}
}
