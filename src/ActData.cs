/*
 * Holds one act's id, name and description plus its ordered scenarios, which both accessors read
 * by array position.
 */
using UnityEngine;
using System;

[Serializable]
public class ActData
{
    public int id;
    public string name;
    public string description;

    ScenarioData[] scenarios;

    public ActData(int id, string name, string description, ScenarioData[] scenarios)
    {
        this.id = id;
        this.name = name;
        this.description = description;

        // Copies the element references into a new array, so replacing entries in the caller's
        // array later leaves this act unchanged.
        this.scenarios = new ScenarioData[scenarios.Length];
        for (int i = 0; i < scenarios.Length; i++)
        {
            this.scenarios[i] = scenarios[i];
        }
    }

    #region Methods

    public ScenarioData[] GetScenarioArray()
    {
        return scenarios;
    }

    public ScenarioData GetScenarioData(int id)
    {
        return scenarios[id];
    }

    #endregion Methods
}
