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

	protected static void Buy(){
		Find<IAPPersistentObject>("IAPPersistentObject").paid = true;
		Find("IAPPersistentObject").BroadcastMessage("TryToPurchaseProduct", 0);
	}
}
