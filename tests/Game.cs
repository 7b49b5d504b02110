using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game anew, as the example does, and reads what it prints.
/// </summary>
public abstract class Game {
	readonly StringWriter output = new StringWriter();

	protected Game(){
		Console.SetOut(output);
		Scenes.Boot();
	}

	protected string Printed { get { return output.ToString(); } }

	protected static void Load(string level){
		Application.LoadLevel(level);
		Engine.Frame();
	}

	protected static void Press(Vector3 screenPoint){
		Input.Press(screenPoint);
		Engine.Frame();
	}

	protected static GameObject Find(string name){
		return GameObject.Find(name);
	}

	protected static T Find<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string name){
		return Find<TextMesh>(name).text;
	}

	/// <summary>
	/// A base of the spawner's, at x on the players' line.
	/// </summary>
	protected static GameObject Spawn(int index, float x){
		return (GameObject)UnityEngine.Object.Instantiate(Find<SpannerScript>("Spanner").bases[index], new Vector3(x, -2, 0), Quaternion.identity);
	}

	protected static void Buy(){
		Find<IAPPersistentObject>("IAPPersistentObject").paid = true;
		Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", 0);
	}
}
