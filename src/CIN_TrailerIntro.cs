/*
 * Builds an 8x8 board on start and starts its tiles moving.
 */
using UnityEngine;

public class CIN_TrailerIntro : MonoBehaviour
{
	private void Start()
	{
		Board.Instance.Initialize(8, 8);
		Board.Instance.MoveTilesIntoPlace(0f, 0.2f);
	}
}
