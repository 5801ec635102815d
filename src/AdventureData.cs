/*
 * Holds an adventure's id, name, description and ordered acts, and reaches a scenario by going
 * from adventure to act to scenario through array positions.
 */
using UnityEngine;
using System;

[Serializable]
public class AdventureData
{
    public int id;
    public string name;
    public string description;

    ActData[] acts;

	public AdventureData(int id, string name, string description, ActData[] acts)
    {
        this.id = id;
        this.name = name;
        this.description = description;

        // Copies the act references into a fresh array, so replacing entries in the caller's array
        // later leaves this adventure unchanged.
        this.acts = new ActData[acts.Length];
        for (int i = 0; i < acts.Length; i++)
        {
            this.acts[i] = acts[i];
        }
    }

    #region Methods
    
    public ActData[] GetActArray()
    {
        return acts;
    }

    public ActData GetActData(int actId)
    {
        return acts[actId];
    }

    public ScenarioData[] GetScenarioArray(int actId)
    {
        return acts[actId].GetScenarioArray();
    }

    /// <summary>
    /// Both ids are array positions: (1, 2) gives the third scenario of the second act.
    /// </summary>
    public ScenarioData GetScenarioData(int actId, int scenarioId)
    {
        return acts[actId].GetScenarioData(scenarioId);
    }

    #endregion Methods
}
