using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine anew, with the host's scenes and no saved data.</summary>
public abstract class GameTest {
	protected GameTest() {
		Scenes.Register();
		Engine.Reset();
		PlayerPrefs.DeleteAll();
	}

	/// <summary>Typed host commands, one a line.</summary>
	protected static void Do(params string[] commands) {
		foreach (string command in commands) Program.Execute(command, TextWriter.Null);
	}

	protected static GameManager Manager => Find<GameManager>("Indispensables/Managers/GameManager");

	/// <summary>The host's stage with extra objects, run until its thief has appeared with 5 lives.</summary>
	protected static GameObject PlayStage(System.Action extra = null) {
		Engine.RegisterScene("Test", () => {
			Scenes.Stage();
			extra?.Invoke();
		});
		Engine.LoadScene("Test");
		Manager.SubstitutionLife(5);
		Manager.SubstitutionStageNum(1);
		Engine.Run(53);
		return GameObject.FindGameObjectWithTag("Player");
	}

	protected static void RunUntil(System.Func<bool> done) {
		for (int i = 0; i < 1000 && !done(); i++) Engine.Frame();
	}

	protected static void Near(float x, float y, Vector2 actual, float tolerance = 0.1f) {
		Assert.InRange(actual.x, x - tolerance, x + tolerance);
		Assert.InRange(actual.y, y - tolerance, y + tolerance);
	}

	protected static T Find<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

	protected static int Count(string line) => Engine.log.Count(l => l == line);

	protected static void NoErrors() => Assert.DoesNotContain(Engine.log, l => l.StartsWith("error"));
}
