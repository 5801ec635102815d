/*
 * A list button for one scenario. Initialize builds its ScenarioData from a text asset, writes the
 * scenario name into every child TextMesh and stores the MenuScenarioList that a tap reports to.
 */
using UnityEngine;

public class ScenarioButton : CursorTarget {

	public ScenarioData scenarioData { get; private set; }

	public GameObject imgSelected;

	MenuScenarioList menuScenarioList;

	public void SetSelected(bool isSelected)
	{
		if(imgSelected != null)
		{
			imgSelected.SetActive(isSelected);
		}
	}

	public override void OnCursorTap()
	{
		// Initialize must run first; before it menuScenarioList is null.
		menuScenarioList.SelectScenarioButton(this);
	}

	public void Initialize(TextAsset scenarioTextAsset, MenuScenarioList menuScenarioList)
	{
		scenarioData = new ScenarioData(scenarioTextAsset);
		this.menuScenarioList = menuScenarioList;

		var txts = transform.GetComponentsInChildren<TextMesh>();
		
		for(int i=0; i<txts.Length; i++)
		{
			txts[i].text = scenarioData.name;
		}
	}

	void Awake()
	{
		// Starts unselected; the null check in SetSelected allows buttons without a highlight
		// image.
		SetSelected(false);
	}
}
