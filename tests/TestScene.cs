using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and EventManager are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: a fresh save folder, and every object made destroyed afterwards.
/// </summary>
public class TestScene : IDisposable
{
	protected readonly string folder = Directory.CreateTempSubdirectory("tests").FullName;

	public TestScene()
	{
		Application.persistentDataPath = folder;
	}

	public void Dispose()
	{
		foreach (GameObject go in Engine.objects.ToArray())
			UnityEngine.Object.Destroy(go);
		Directory.Delete(folder, true);
	}
}
