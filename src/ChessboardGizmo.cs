/*
 * Rebuilds a grid of quad tiles as children of this object from a scenario's board size and
 * special-tile list, and scales the grid to fit this object's local scale. It then places piece
 * icons on that grid. CreateBoard must run before AddChessPiece, because it sets the tile size,
 * the layer and the tile (0,0) position that AddChessPiece reuses.
 */
using UnityEngine;

// gizmo builds a chessboard based on ScenarioData
// assumes root at center of the board and scaled to fit board exactly

public class ChessboardGizmo : MonoBehaviour {

	class SpecialTile {
		public ETileType tileType;
		public int x = -1;
		public int y = -1;

		// format is tileType,x,y
		public SpecialTile(string tileString) {
			tileString = tileString.Trim();
			string[] tileArray = tileString.Split(',');

			this.tileType = GetEnumFromString.Parse<ETileType>(tileArray[0],ETileType.Normal);
			// int.TryParse writes 0 when a field is not a number, so a bad coordinate lands on row
			// or column 0. A string with fewer than three fields throws IndexOutOfRangeException.
			int.TryParse(tileArray[1],out this.x);
			int.TryParse(tileArray[2],out this.y);
		}
	}

	public Material uiBoardDarkMaterial;
	public Material uiBoardLightMaterial;
	public Material gizmoPitDarkMaterial;
	public Material gizmoPitLightMaterial;

	public GameObject chessPieceIconPrefab;

	/// <summary>
	/// Set by CreateBoard and read by AddChessPiece: the world size of one tile, the layer for new
	/// objects, and the world centre of tile (0,0).
	/// </summary>
	float tileScale;
	LayerMask renderLayer;
	Vector3 basePosition;

	public void AddChessPiece(EChessPieceType pieceType, int x, int y, bool isDark) {
		Vector3 rowPosition = basePosition + this.transform.up * tileScale * y;
		Vector3 newPosition = rowPosition + this.transform.right * x * tileScale;

		// Raises the icon slightly along world up so it is not drawn level with the tile beneath
		// it.
		newPosition = newPosition + Vector3.up * 0.01f;

		GameObject newIcon = Instantiate(chessPieceIconPrefab,newPosition,this.transform.rotation);


		ChessPieceIcon iconManager = newIcon.GetComponent<ChessPieceIcon>();
		iconManager.SetIcon(pieceType,isDark);

		newIcon.transform.localScale = Vector3.one * tileScale * 0.9f;
		newIcon.transform.parent = this.transform;
		newIcon.layer = (int)this.renderLayer;
	}

	public void CreateBoard(ScenarioData data, bool useDefaultLayer = false) {
		renderLayer = LayerMask.NameToLayer("UI");
		if(useDefaultLayer) {
			renderLayer = LayerMask.NameToLayer("Default");
		}

		this.GetComponent<MeshRenderer>().enabled = false;

		// destroy current children
		Transform[] children = this.transform.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes this transform itself, which is why it is skipped;
		// Destroy takes effect at the end of the frame.
		for(int i = children.Length-1; i >= 0; i--) {
			if(children[i] != this.transform) {
				GameObject.Destroy(children[i].gameObject);
			}
		}

		// calculate position of each board square based on size and scale of this transform
		float maxScale = this.transform.localScale.x;
		if(this.transform.localScale.y > maxScale) {
			maxScale = this.transform.localScale.y;
		}

		int sizeX = data.boardSizeX;
		int sizeY = data.boardSizeY;

		// Tile size is the larger local scale divided by the longer board side, so the whole board
		// fits. For example, a scale of 8 by 8 with an 8-by-6 board gives tiles of size 1.
		tileScale = maxScale / sizeX;
		if(sizeY > sizeX) {
			tileScale = maxScale / sizeY;
		}

		basePosition = this.transform.position;
		// Moves from the board centre to the centre of tile (0,0): back half the board along each
		// axis, then forward half a tile. With 8 tiles of size 1 that is -4 + 0.5 = -3.5.
		basePosition = basePosition + this.transform.right * tileScale * sizeX * -0.5f;
		basePosition = basePosition - this.transform.right * tileScale * -0.5f;
		basePosition = basePosition + this.transform.up * tileScale * sizeY * -0.5f;
		basePosition = basePosition + this.transform.up * tileScale * 0.5f;
	
		// build special tiles
		SpecialTile[] specialTileArray = new SpecialTile[data.specialBoardTiles.Count];
		for(int i = 0; i < specialTileArray.Length; i++) {
			specialTileArray[i] = new SpecialTile((string)data.specialBoardTiles[i]);
		}

		for(int y = 0; y < sizeY; y++) {
			Vector3 rowPosition = basePosition + this.transform.up * tileScale * y;
			int brightnessOffset = y % 2 == 0? 0 : 1;
			for(int x = 0; x < sizeX; x++) {
				GameObject tile = GameObject.CreatePrimitive(PrimitiveType.Quad);
				tile.transform.rotation = this.transform.rotation;
				Vector3 newPosition = rowPosition + this.transform.right * x * tileScale;
				tile.layer = this.renderLayer;
				tile.transform.localScale = Vector3.one * tileScale;
				tile.transform.position = newPosition;
				tile.transform.parent = this.transform;
				tile.name = "Tile " + x + "," + y;

				ETileType tileType = ETileType.Normal;
				// The loop has no break, so when several entries name the same square, the last
				// one wins.
				for(int i = 0; i < specialTileArray.Length; i++) {
					if(specialTileArray[i].x == x && specialTileArray[i].y == y) {
						tileType = specialTileArray[i].tileType;
					}
				}

				switch(tileType) {
				case ETileType.Normal:
					// The parity flips on each row, so tile (0,0) is dark and every neighbour
					// alternates. Tile types other than Normal and Pit keep the primitive's
					// default material.
					if(x % 2 == brightnessOffset) {
						tile.GetComponent<MeshRenderer>().material = uiBoardDarkMaterial;
					} else {
						tile.GetComponent<MeshRenderer>().material = uiBoardLightMaterial;
					}
					break;
				case ETileType.Pit:
					if(x % 2 == brightnessOffset) {
						tile.GetComponent<MeshRenderer>().material = gizmoPitDarkMaterial;
					} else {
						tile.GetComponent<MeshRenderer>().material = gizmoPitLightMaterial;
					}
					break;
				}
			
			}
		}
	}
}
