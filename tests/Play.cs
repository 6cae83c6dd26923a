using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example host on a fresh prefs file and keeps what it prints.
/// </summary>
public class Play : IDisposable
{
	public readonly Host Host;
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	public readonly string Prefs = Path.GetTempFileName();

	public Play(params string[] options)
	{
		Console.SetOut(output);
		File.Delete(Prefs);
		string[] all = new string[options.Length + 2];
		options.CopyTo(all, 0);
		all[options.Length] = "--prefs";
		all[options.Length + 1] = Prefs;
		Host = new Host(all);
	}

	/// <summary>
	/// Runs the commands and returns what was printed since the last call.
	/// </summary>
	public string Do(params string[] commands)
	{
		foreach(string command in commands)
			Host.Run(command);
		string printed = output.ToString();
		output.GetStringBuilder().Clear();
		Assert.DoesNotContain("Exception", printed);
		return printed;
	}

	public static string Texture(string path)
	{
		Texture texture = Host.Find(path).renderer.material.mainTexture;
		return texture == null ? null : texture.name;
	}

	/// <summary>
	/// From the start to the tile screen of a game whose help has been seen.
	/// </summary>
	public void ToTiles()
	{
		PlayerPrefs.SetString("HelpScreen", "1");
		Do("wait 0.2", "tap NewGame", "wait 0.2", "tap TapText", "wait 0.1");
	}

	/// <summary>
	/// Taps the twin of left tile i; returns the right tile's name.
	/// </summary>
	public string Match(int i)
	{
		string symbol = Host.Find("LeftTextParent/L" + i).transform.GetChild(0).name;
		foreach(Transform right in Host.Find("RightTextParent").transform)
		{
			if(right.GetChild(0).name == symbol)
			{
				Do("tap L" + i, "tap " + right.name);
				return right.name;
			}
		}
		return null;
	}

	/// <summary>
	/// Matches all ten pairs and waits until shooting starts.
	/// </summary>
	public void ToShooting()
	{
		ToTiles();
		for(int i = 0; i < 10; i++)
			Match(i);
		Do("wait 1");
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(Prefs);
	}
}
