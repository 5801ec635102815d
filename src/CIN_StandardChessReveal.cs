/*
 * Stages a full chess starting position and a camera reveal driven by Space presses. Start builds
 * an 8x8 board and places both armies from pooled pieces parented to their tiles. The first press
 * sends the tiles moving into place while the camera pulls back over boardDuration. The second
 * press snaps the tiles, jumps the camera to the title pose and can fade in from white. The third
 * press starts the title push-out of position, rotation and field of view.
 */
using System;
using UnityEngine;

public class CIN_StandardChessReveal : MonoBehaviour
{
	[Serializable]
	public class Army
	{
		/// <summary>
		/// Eight copies per prefab row, enough for the eight pawns.
		/// </summary>
		private const int pieceCount = 8;

		[Tooltip("Bishop, King, Knight, Pawn, Queen, Rook")]
		public GameObject[] piecePrefabs;

		private GameObject[,] pieces;

		public bool isDark;

		private Vector3 offscreenPosition = Vector3.up * -10f;

		private int[] usedId;

		public void Initialize()
		{
			pieces = new GameObject[piecePrefabs.Length, pieceCount];
			Quaternion rotation = Quaternion.Euler(Vector3.up * 90f);
			if (isDark)
			{
				rotation = Quaternion.Euler(Vector3.up * -90f);
			}
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < pieceCount; j++)
				{
					pieces[i, j] = UnityEngine.Object.Instantiate(piecePrefabs[i], offscreenPosition, rotation);
					if (i == 0)
					{
						// Only copies of the first prefab row get an extra half turn.
						pieces[i, j].transform.Rotate(Vector3.up * 180f);
					}
				}
			}
			Reset();
		}

		public void Reset()
		{
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < pieceCount; j++)
				{
					pieces[i, j].transform.position = offscreenPosition;
				}
			}
			usedId = new int[6];
		}

		public void PutPieceInPosition(int pieceId, Vector3 position)
		{
			pieces[pieceId, usedId[pieceId]].transform.position = position;
			usedId[pieceId]++;
		}

		public void PutChessPieceAtXY(EChessPieceType pieceType, int x, int y)
		{
			// The prefab row is the enum value minus one, so piecePrefabs must follow the enum's
			// order offset by one.
			int pieceId = (int)pieceType - 1;
			Tile tileAtXY = Board.Instance.GetTileAtXY(x, y);
			pieces[pieceId, usedId[pieceId]].transform.position = tileAtXY.GetTopPosition();
			// Parenting to the tile makes the piece follow any movement of the tile.
			pieces[pieceId, usedId[pieceId]].transform.parent = tileAtXY.transform;
			usedId[pieceId]++;
		}
	}

	public Army light;

	public Army dark;

	public AnimationCurve boardCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	public AnimationCurve titleCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

	public bool fadeInToTitle = true;

	private float boardDuration = 10f;

	private Vector3 cameraBeginPos = new Vector3(0f, 0.4f, 1.65f);

	private Vector3 cameraEndPos = new Vector3(0f, 3f, -13f);

	private Vector3 cameraBeginRotation = new Vector3(-9f, 0f, 0f);

	private Vector3 cameraEndRotation = new Vector3(5f, 0f, 0f);

	private Vector3 titleBeginPos = new Vector3(0f, 1.2f, -14f);

	private Vector3 titleEndPos = new Vector3(0f, 1.4f, -18f);

	private Vector3 titleBeginRot = new Vector3(-3.62f, 0f, 0f);

	private Vector3 titleEndRot = new Vector3(-3.62f, 0f, 0f);

	private float titleBeginFOV = 35f;

	private float titleEndFOV = 45f;

	private float titleDuration = 6f;

	private bool isRunning;

	private bool isAtTitleScreen;

	private float timer;

	public float VOdelay;

	private void Start()
	{
		light.Initialize();
		dark.Initialize();
		Board.Instance.Initialize(8, 8);
		SpawnPieces(light);
		SpawnPieces(dark);
	}

	private void Update()
	{
		if (isAtTitleScreen)
		{
			// After the tile snap, waits for another Space before the title move starts.
			if (!isRunning)
			{
				if (Input.GetKeyDown(KeyCode.Space))
				{
					isRunning = true;
				}
				return;
			}
			timer += Time.deltaTime;
			// The title move runs over titleDuration, 6 s, clamped so it holds at the end pose.
			float t = Mathf.Clamp01(timer / titleDuration);
			float titlePercent = titleCurve.Evaluate(t);
			Camera.main.transform.position = Vector3.Lerp(titleBeginPos, titleEndPos, titlePercent);
			Camera.main.transform.rotation = Quaternion.Lerp(Quaternion.Euler(titleBeginRot), Quaternion.Euler(titleEndRot), titlePercent);
			Camera.main.fieldOfView = Mathf.Lerp(titleBeginFOV, titleEndFOV, titlePercent);
		}
		else if (!isRunning)
		{
			if (Input.GetKeyDown(KeyCode.Space))
			{
				isRunning = true;
				// Tiles move over half of boardDuration, 5 s with the default 10.
				Board.Instance.MoveTilesIntoPlace(boardDuration * 0.5f, 0.2f);
			}
		}
		else
		{
			timer += Time.deltaTime;
			// For example, 5 s into 10 s evaluates the board curve at 0.5.
			float boardPercent = boardCurve.Evaluate(Mathf.Clamp01(timer / boardDuration));
			Camera.main.transform.position = Vector3.Lerp(cameraBeginPos, cameraEndPos, boardPercent);
			Camera.main.transform.rotation = Quaternion.Lerp(Quaternion.Euler(cameraBeginRotation), Quaternion.Euler(cameraEndRotation), boardPercent);
			if (Input.GetKeyDown(KeyCode.Space))
			{
				Board.Instance.SnapTilesIntoPlace();
				// Resetting isRunning and timer sends the next frames to the title branch, idle
				// until Space is pressed again.
				isRunning = false;
				isAtTitleScreen = true;
				timer = 0f;
				Camera.main.transform.position = titleBeginPos;
				Camera.main.transform.rotation = Quaternion.Euler(titleBeginRot);
				Camera.main.fieldOfView = titleBeginFOV;
				if (fadeInToTitle)
				{
					WorldCamera.Instance.FadeIn(Color.white, 2f);
				}
			}
		}
	}

	private void SpawnPieces(Army army)
	{
		// Rows 0 and 1 for light and rows 7 and 6 for dark, so the armies sit at opposite ends of
		// the board.
		int backRow = 0;
		int pawnRow = 1;
		if (army.isDark)
		{
			backRow = 7;
			pawnRow = 6;
		}
		for (int i = 0; i < 8; i++)
		{
			army.PutChessPieceAtXY(EChessPieceType.Pawn, i, pawnRow);
		}
		army.PutChessPieceAtXY(EChessPieceType.Rook, 0, backRow);
		army.PutChessPieceAtXY(EChessPieceType.Knight, 1, backRow);
		army.PutChessPieceAtXY(EChessPieceType.Bishop, 2, backRow);
		// Both branches put the queen on column 3 and the king on column 4; only the call order
		// differs.
		if (army.isDark)
		{
			army.PutChessPieceAtXY(EChessPieceType.Queen, 3, backRow);
			army.PutChessPieceAtXY(EChessPieceType.King, 4, backRow);
		}
		else
		{
			army.PutChessPieceAtXY(EChessPieceType.King, 4, backRow);
			army.PutChessPieceAtXY(EChessPieceType.Queen, 3, backRow);
		}
		army.PutChessPieceAtXY(EChessPieceType.Bishop, 5, backRow);
		army.PutChessPieceAtXY(EChessPieceType.Knight, 6, backRow);
		army.PutChessPieceAtXY(EChessPieceType.Rook, 7, backRow);
	}

	private void PlayVO()
	{
		GetComponent<AudioSource>().Play();
	}
}
