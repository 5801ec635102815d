/*
 * Shows the challenge icons and one scenario's name and description for CampaignMenu. Icon taps
 * become sub-scenario selections, and descriptions are wrapped to descCharLimitPerLine characters
 * per line.
 */
using UnityEngine;

public class CampaignMenuScenarioTray : MonoBehaviour {
    public CampaignMenu campaignMenu;

	// Prefab refs
	public GameObject[] btnChallengeIcons;
	public GameObject[] imgChallengeCoins;
	public TextMesh txtDesc, txtName;
	public TextMesh[] txtChallenges;

	public int descCharLimitPerLine = 24;

    public void OnButtonTap(GameObject buttonObject)
    {
        for (int i=0; i<btnChallengeIcons.Length; i++)
        {
            if (btnChallengeIcons[i].Equals(buttonObject))
            {
                // SelectSubScenarioId also calls SetScenarioSelected, so the highlight is applied
                // through both calls.
                campaignMenu.SelectSubScenarioId(i);
                SetScenarioSelected(i);
                break;
            }
        }
    }

    public void SetScenarioCount(int count)
    {
        for (int i=0; i<btnChallengeIcons.Length; i++){
            // Icons with an index below count are enabled and the rest disabled; a count of 2
            // leaves only icons 0 and 1 usable.
            btnChallengeIcons[i].GetComponent<ScenarioWorldButton>().SetEnabled( i < count );
        }
    }

    public void SetScenarioInfo(string scenarioName, string scenarioDesc)
    {
        txtName.text = scenarioName;
        txtDesc.text = BreakStringToCharacterLimit(scenarioDesc, descCharLimitPerLine);
    }

    public void SetScenarioLocked( int id, bool isLocked ){
		// Ids outside the icon array are ignored.
		if (id < 0 || id >= btnChallengeIcons.Length)
			return;

        btnChallengeIcons[id].GetComponent<ScenarioWorldButton>().SetLocked(isLocked);
    }

    public void SetScenarioSelected(int id)
    {
        for (int i=0; i<btnChallengeIcons.Length; i++){
            btnChallengeIcons[i].GetComponent<ScenarioWorldButton>().SetSelected(i == id);
        }
    }

	private void Awake(){
		// Disable all extra info
		for (int i = 0; i < txtChallenges.Length; i++)
		{
			txtChallenges[i].gameObject.SetActive(false);
			imgChallengeCoins[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Greedy wrap. Each word is appended with a trailing space, and a newline is added when the
	/// next word would push the running count past charLimit. With a limit of 10, "one two three"
	/// becomes "one two \nthree ", because 8 + 5 = 13 &gt; 10. A word longer than the limit stays
	/// whole on its own line.
	/// </summary>
	private string BreakStringToCharacterLimit (string text, int charLimit){
		string returnString = string.Empty;
		
		string[] words = text.Split(new char[]{' '});
		int currentCharCount = 0;
		for (int i=0; i<words.Length; i++){
			returnString += words[i] + " ";
			currentCharCount += words[i].Length+1;
			if (i < (words.Length-1) && ((currentCharCount + (words[i+1].Length)) > charLimit)){
				returnString += "\n";
				currentCharCount = 0;
			}
		}

		return returnString;
	}
}
