/*
 * Fetches asset bundles one at a time. AddToQueue records a bundle name together with the
 * components to notify, and Update starts a download for the head of the queue whenever none is
 * running. When it finishes, each owner receives OnObjLoaded with the bundle, and then the head
 * entry is removed so the next one can start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadBundle : MonoBehaviour
{
	private bool isloading;
	/// <summary>
	/// Start replaces this default with "android", which is placed before the bundle name in the
	/// request path.
	/// </summary>
	private string platform = "editor";
	private List<string> loading_queue = new List<string>();
	private List<List<Component>> queue_owners = new List<List<Component>>();
	private void Start()
	{
		platform = "android";
	}
	public void AddToQueue(string objname, Component[] owners)
	{
		// A name that is already queued is ignored and its owners are not merged, so only the
		// first caller's components are notified.
		if (loading_queue.IndexOf(objname) < 0)
		{
			loading_queue.Add(objname);
			List<Component> list = new List<Component>();
			list.AddRange(owners);
			queue_owners.Add(list);
		}
	}
	private IEnumerator GetAssetBundle(string lname)
	{
		string url = "https://bundles.example/" + platform + lname;
		while (!Caching.ready)
		{
			yield return null;
		}
		// A fixed version of int.MaxValue lets a cached copy be reused on later requests instead
		// of downloading again.
		WWW download = WWW.LoadFromCacheOrDownload(url, int.MaxValue);
		yield return download;
		AssetBundle assetBundle = download.assetBundle;
		for (int i = 0; i < queue_owners[0].Count; i++)
		{
			queue_owners[0][i].SendMessage("OnObjLoaded", assetBundle);
		}
		loading_queue.RemoveAt(0);
		queue_owners.RemoveAt(0);
		isloading = false;
	}
	private void Update()
	{
		if (!isloading && loading_queue.Count > 0)
		{
			StartCoroutine(GetAssetBundle(loading_queue[0]));
			isloading = true;
		}
	}
}
