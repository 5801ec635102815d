/*
 * Shows one chess piece on a quad by pointing the quad's UVs at a single 128-pixel cell of a
 * sprite sheet that is 6 cells wide and 2 cells tall.
 */
using UnityEngine;

public class ChessPieceIcon : MonoBehaviour {

	// assumes 768x256, with each piece on a 128x128 spot:
	// 1 column for each piece, 1 white and 1 dark for each row
	const float SPRITE_SIZE = 128;
	const float IMAGE_WIDTH = 6 * SPRITE_SIZE;
	const float IMAGE_HEIGHT = 2 * SPRITE_SIZE;

	public void SetIcon(EChessPieceType pieceType, bool isDark) {
		int column = 0;
		switch(pieceType) {
		case EChessPieceType.Pawn: 	column = 0; break;
		case EChessPieceType.Rook: 	column = 1; break;
		case EChessPieceType.Knight: column = 2; break;
		case EChessPieceType.Bishop: column = 3; break;
		case EChessPieceType.Queen: 	column = 4; break;
		case EChessPieceType.King: 	column = 5; break;
		}
		// Light pieces use the top row of the sheet and dark pieces the bottom row; a piece type
		// not listed above keeps column 0, the pawn.
		int row = isDark ? 1 : 0;


		float pixelX = column * SPRITE_SIZE;
		float pixelY = row * SPRITE_SIZE;

		Vector2 baseUV = new Vector2(SPRITE_SIZE / IMAGE_WIDTH, SPRITE_SIZE / IMAGE_HEIGHT * -1);

		// This corner sits on the cell's top edge because V grows upward. A dark knight (column 2,
		// row 1) gives (0.333, 0.5), and the step of (0.167, -0.5) makes its UVs cover u 0.333 to
		// 0.5 and v 0 to 0.5.
		Vector2 bottomLeft = new Vector2(pixelX / IMAGE_WIDTH, 1 - pixelY / IMAGE_HEIGHT);

		Vector2[] uvArray = new Vector2[4];
		uvArray[0] = bottomLeft + new Vector2(baseUV.x * 0,baseUV.y * 1);
		uvArray[1] = bottomLeft + new Vector2(baseUV.x * 1,baseUV.y * 0);
		uvArray[2] = bottomLeft + new Vector2(baseUV.x * 1, baseUV.y * 1);
		uvArray[3] = bottomLeft + new Vector2(baseUV.x * 0, baseUV.y * 0);

		Mesh mesh = this.GetComponent<MeshFilter>().mesh;
		mesh.uv = uvArray;
	}
}
