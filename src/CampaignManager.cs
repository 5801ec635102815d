/*
 * Keeps a static reference to itself on Awake and hands out its adventure data array on request.
 */
using UnityEngine;

public class CampaignManager : MonoBehaviour
{
	public static CampaignManager Instance = null;
	private AdventureData[] _adventureData;

	#region Public Methods
	public AdventureData[] GetAdventureDataArray()
	{
		return _adventureData;
	}
	#endregion

	private void Awake()
	{
		Instance = this;
	}
}	
