/*
 * On Awake, instantiates the camera, target arc, shared piece assets and soldier prefabs in that
 * order, each parented under this object.
 */
using UnityEngine;

public class BattleAssets : MonoBehaviour {

	public GameObject battleCameraPrefab;
	public GameObject sharedChessPieceAssetsPrefab;
	public GameObject soldierPrefabs;
	public GameObject targetArcPrefab;

	void Awake () {
		Spawn( battleCameraPrefab );
		Spawn( targetArcPrefab );
		Spawn( sharedChessPieceAssetsPrefab );
		Spawn( soldierPrefabs );
	}

	void Spawn ( GameObject prefab ) {
		GameObject go = Instantiate( prefab );
		go.transform.parent = transform;
	}
}
