/*
 * The ScenarioList menu: opening it lays out one ScenarioButton per scenario in scenarioFolder
 * (under Resources/Scenarios), one below another; tapping a button selects it and starts that
 * scenario.
 */
using UnityEngine;

public class MenuScenarioList : Menu
{
	public GameObject scenarioButtonPrefab;
	public string scenarioFolder = "Campaign";
	public float buttonSpacing = 0.5f;

	private ScenarioButton[] scenarioButtons;

	public void SelectScenarioButton(ScenarioButton scenarioButton)
	{
		for (int i = 0; i < scenarioButtons.Length; i++)
		{
			scenarioButtons[i].SetSelected(scenarioButtons[i] == scenarioButton);
		}
		App.Instance.LoadScenarioFilename(scenarioFolder + "/" + scenarioButton.scenarioData.filename);
	}

	protected override void OnOpenMenu()
	{
		TextAsset[] scenarios = App.Instance.GetAllScenarios(scenarioFolder);
		scenarioButtons = new ScenarioButton[scenarios.Length];
		for (int i = 0; i < scenarios.Length; i++)
		{
			GameObject buttonObject = Instantiate(scenarioButtonPrefab);
			buttonObject.transform.parent = transform;
			buttonObject.transform.localPosition = scenarioButtonPrefab.transform.localPosition + Vector3.down * (buttonSpacing * i);
			scenarioButtons[i] = buttonObject.GetComponent<ScenarioButton>();
			scenarioButtons[i].Initialize(scenarios[i], this);
		}
	}

	protected override void OnCloseMenu()
	{
		Destroy(gameObject);
	}
}
