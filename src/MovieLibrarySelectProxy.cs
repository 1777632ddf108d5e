/*
 * Holds movie-library selection state in one lazily created instance: the selected and playing
 * items, one chosen option string per filter row keyed by row index, and paging counters. The
 * option map is seeded from result rows, then changed one key at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class MovieLibrarySelectProxy {

	private static MovieLibrarySelectProxy instance;
	
	public ContentItemVO CurrentSelectContentItemVO;
	public ContentItemVO CurrentPlayContentItemVO;
	
	public  Dictionary<int,string> CurrentSelectopions = new Dictionary<int,string>();
	public int CurrentPageNum = 1;
	public int TotalVideoCount = 1;
	public int TotalPlayVideoCount = 1;

	public static MovieLibrarySelectProxy Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MovieLibrarySelectProxy();
			}
			return instance;
		}
	}
	public void SetCurrentSelectopionsInit(List<ResultContentsMovieLibrary> Items)
	{
		CurrentSelectopions.Clear();
		for (int i=0; i<Items.Count; i++){
			// Each row's default is the second entry of its first option; a row with no options
			// throws.
			CurrentSelectopions.Add (i,Items[i].options[0][1]);
		}
	}

	public Dictionary<int,string> UpdateCurrentSelectopions(int key, string value)
	{
		// Adds the key if it is missing, otherwise replaces its value.
		CurrentSelectopions[key] = value;
		return CurrentSelectopions;
	}

	public void ResetMovieLibrarySelectProxy()
	{
		// TotalPlayVideoCount and the selections are left as they are.
		CurrentPageNum = 1;
		TotalVideoCount = 1;
	}
}
