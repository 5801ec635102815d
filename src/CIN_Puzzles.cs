/*
 * Repeatedly lays out random chess positions on freshly sized boards once Space is pressed. Each
 * Army pre-instantiates a pool of piece copies parked below the scene. Every duration seconds,
 * Update rebuilds the board, lists all squares as open, and lets SpawnPieces move pooled pieces
 * onto random squares, light first and then dark. Meanwhile the camera pivot spins, the camera
 * pitches along a curve, and each round steps the light's colour, angle and ambient intensity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CIN_Puzzles : MonoBehaviour
{
	[Serializable]
	public class Army
	{
		private const int pieceCount = 6;

		[Tooltip("Bishop, King, Knight, Pawn, Queen, Rook")]
		public GameObject[] piecePrefabs;

		/// <summary>
		/// Pool indexed by prefab row and copy number; usedId holds the next free copy per row.
		/// </summary>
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
				// Dark pieces face the opposite way from light ones.
				rotation = Quaternion.Euler(Vector3.up * -90f);
			}
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < pieceCount; j++)
				{
					pieces[i, j] = UnityEngine.Object.Instantiate(piecePrefabs[i], offscreenPosition, rotation);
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
			// Zeroing the counters lets the next round reuse copies from the start of each row.
			usedId = new int[6];
		}

		public void PutPieceInPosition(int pieceId, Vector3 position)
		{
			pieces[pieceId, usedId[pieceId]].transform.position = position;
			usedId[pieceId]++;
		}
	}

	private struct Pair
	{
		public int x;

		public int y;
	}

	public Army light;

	public Army dark;

	public float rotationSpeed = 10f;

	public float duration = 0.1f;

	public float lightDuration = 6f;

	public AnimationCurve cameraPitchCurve = AnimationCurve.Linear(0f, 1f, 1f, 1f);

	public float maxCameraPitch = 10f;

	public float cameraPitchDuration = 5f;

	public Transform cameraPivot;

	public Transform cameraPitchTransform;

	public bool useDynamicLight = true;

	public Vector3 beginLightRot;

	public Vector3 endLightRot;

	public Gradient lightGradient;

	public Transform lightTransform;

	public AnimationCurve ambientIntensityCurve;

	private bool isRunning;

	private float countdown;

	private EChessPieceType pt;

	private int[] sizes = new int[10] { 4, 4, 5, 5, 5, 5, 6, 6, 7, 8 };

	private List<Pair> openSpaces;

	private float lightTimer;

	private float lightTimerSteps;

	private float pitchTimer;

	private void Start()
	{
		light.Initialize();
		dark.Initialize();
		// Number of rounds the light takes to finish, e.g. 6 / 0.1 = 60 rounds.
		lightTimerSteps = lightDuration / duration;
	}

	private void AdvanceLight()
	{
		if (useDynamicLight)
		{
			lightTimer += 1f;
			float percent = Mathf.Clamp01(lightTimer / lightTimerSteps);
			lightTransform.GetComponent<Light>().color = lightGradient.Evaluate(percent);
			lightTransform.rotation = Quaternion.Euler(Vector3.Lerp(beginLightRot, endLightRot, percent));
			RenderSettings.ambientIntensity = ambientIntensityCurve.Evaluate(percent);
		}
	}

	private void Update()
	{
		if (!isRunning)
		{
			if (Input.GetKeyDown(KeyCode.Space))
			{
				isRunning = true;
				GetComponent<AudioSource>().Play();
			}
			return;
		}
		cameraPivot.transform.Rotate(Vector3.up * rotationSpeed * Time.deltaTime);
		// Pitch follows the curve over cameraPitchDuration, then holds at maxCameraPitch times the
		// curve's end value.
		pitchTimer += Time.deltaTime;
		float pitchPercent = Mathf.Clamp01(pitchTimer / cameraPitchDuration);
		pitchPercent = cameraPitchCurve.Evaluate(pitchPercent);
		Vector3 euler = new Vector3(pitchPercent * maxCameraPitch, 0f, 0f);
		cameraPitchTransform.localRotation = Quaternion.Euler(euler);
		countdown -= Time.deltaTime;
		// countdown starts at zero, so the first layout appears on the first running frame.
		if (countdown <= 0f)
		{
			AdvanceLight();
			countdown = duration;
			int sizeX = sizes[UnityEngine.Random.Range(0, sizes.Length)];
			int sizeY = sizes[UnityEngine.Random.Range(0, sizes.Length)];
			Board.Instance.Initialize(sizeX, sizeY);
			Board.Instance.MoveTilesIntoPlace(0f, 0.2f);
			openSpaces = new List<Pair>();
			for (int i = 0; i < sizeX; i++)
			{
				for (int j = 0; j < sizeY; j++)
				{
					Pair space = default(Pair);
					space.x = i;
					space.y = j;
					openSpaces.Add(space);
				}
			}
			int area = sizeX * sizeY;
			SpawnPieces(light, area);
			SpawnPieces(dark, area);
		}
	}

	private void SpawnPieces(Army army, int area)
	{
		army.Reset();
		// Between 10% and 25% of the squares, with a minimum of 2; an 8x8 board gives 6 to 16.
		int spawnCount = (int)UnityEngine.Random.Range(area * 0.1f, area * 0.25f);
		if (spawnCount < 2)
		{
			spawnCount = 2;
		}
		bool kingPlaced = false;
		List<int> pieceIds = new List<int>();
		pieceIds.Add(0);
		pieceIds.Add(1);
		pieceIds.Add(2);
		pieceIds.Add(3);
		pieceIds.Add(4);
		pieceIds.Add(5);
		int[] used = new int[6];
		for (int i = 0; i < spawnCount; i++)
		{
			int index = UnityEngine.Random.Range(0, pieceIds.Count);
			int pieceId = pieceIds[index];
			// The king is removed from the choices on first pick, so each army gets at most one.
			if (pieceId == 1 && !kingPlaced)
			{
				pieceIds.Remove(pieceId);
				kingPlaced = true;
			}
			used[pieceId]++;
			// Caps each type at 6, the pool size per row, so PutPieceInPosition stays in range.
			if (used[pieceId] == 6)
			{
				pieceIds.Remove(pieceId);
			}
			int spaceIndex = UnityEngine.Random.Range(0, openSpaces.Count);
			Pair pair = openSpaces[spaceIndex];
			// Removing the square keeps pieces from sharing it; dark draws from whatever squares
			// light left over.
			openSpaces.RemoveAt(spaceIndex);
			Vector3 position = Board.Instance.GetBoardPositionAtXY(pair.x, pair.y);
			army.PutPieceInPosition(pieceId, position);
		}
	}
}
