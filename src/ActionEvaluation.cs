/*
 * Scores battle actions for a side. StartProcessing stores the allied and enemy action lists and
 * each side's soldier values, then runs ProcessBattleActions, which calls the subclass's Evaluate
 * once per allied action and then sets hasFinished. Subclasses report scores through
 * AddEvaluation, which skips zero scores and files each one under the runtime type name with its
 * last four characters removed.
 */
using UnityEngine;

public abstract class ActionEvaluation : MonoBehaviour {
    protected BattleAction[] alliedBattleActions;
    protected BattleAction[] enemyBattleActions;
    protected SoldierValueData alliedSoldierValue;
    protected SoldierValueData enemySoldierValue;





    public bool hasFinished { get; protected set; }




    /// <summary>
    /// The fields are stored before ProcessBattleActions runs because Evaluate overrides read them.
    /// hasFinished is cleared first so that it reads false until the loop completes.
    /// </summary>
    public void StartProcessing(BattleAction[] alliedBattleActions, BattleAction[] enemyBattleActions, SoldierValueData alliedSoldierValue, SoldierValueData enemySoldierValue) {
        this.alliedBattleActions = alliedBattleActions;
        this.enemyBattleActions = enemyBattleActions;
        this.alliedSoldierValue = alliedSoldierValue;
        this.enemySoldierValue = enemySoldierValue;
        hasFinished = false;
        ProcessBattleActions();
    }

    /// <summary>
    /// Both sides get a fresh default SoldierValueData.
    /// </summary>
    public void StartProcessing(BattleAction[] alliedBattleActions, BattleAction[] enemyBattleActions) {
        StartProcessing(alliedBattleActions, enemyBattleActions, new SoldierValueData(), new SoldierValueData());
    }
	
	
	
	
	
    /// <summary>
    /// Only allied actions are evaluated here; the enemy actions are stored for overrides to read.
    /// The loop runs synchronously, so hasFinished is already true when StartProcessing returns
    /// unless an override changes that.
    /// </summary>
    protected virtual void ProcessBattleActions() {
        for (int i = 0; i < alliedBattleActions.Length; i++) {
            Evaluate(alliedBattleActions[i]);
        }
        hasFinished = true;
    }


    protected abstract void Evaluate(BattleAction battleAction);



    protected void AddEvaluation(BattleAction battleAction, float score) {
        // A zero score is dropped, so an evaluator that finds nothing adds no entry to the action.
        if (score == 0f) {
            return;
        }

        string typeName = GetType().ToString();
        // For example, the type CaptureEval is stored under the key Capture.
        string result = typeName.Substring(0, typeName.Length - 4); //Remove "Eval" suffix from type name
        battleAction.AddEvaluation(result, score);
    }
}
