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

		private GameObject[,] pieces;

		public bool isDark;

		private Vector3 offscreenPosition = Vector3.up * -10f;

		private int[] usedId;

		public void Initialize()
		{
			pieces = new GameObject[piecePrefabs.Length, 6];
			Quaternion rotation = Quaternion.Euler(Vector3.up * 90f);
			if (isDark)
			{
				rotation = Quaternion.Euler(Vector3.up * -90f);
			}
			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 6; j++)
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
				for (int j = 0; j < 6; j++)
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
		lightTimerSteps = lightDuration / duration;
	}

	private void AdvanceLight()
	{
		if (useDynamicLight)
		{
			lightTimer += 1f;
			float num = Mathf.Clamp01(lightTimer / lightTimerSteps);
			Color color = lightGradient.Evaluate(num);
			lightTransform.GetComponent<Light>().color = color;
			lightTransform.rotation = Quaternion.Euler(Vector3.Lerp(beginLightRot, endLightRot, num));
			RenderSettings.ambientIntensity = ambientIntensityCurve.Evaluate(num);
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
		pitchTimer += Time.deltaTime;
		float num = Mathf.Clamp01(pitchTimer / cameraPitchDuration);
		num = cameraPitchCurve.Evaluate(num);
		Vector3 euler = new Vector3(num * maxCameraPitch, 0f, 0f);
		cameraPitchTransform.localRotation = Quaternion.Euler(euler);
		countdown -= Time.deltaTime;
		if (countdown <= 0f)
		{
			AdvanceLight();
			countdown = duration;
			int num2 = UnityEngine.Random.Range(0, sizes.Length);
			int num3 = UnityEngine.Random.Range(0, sizes.Length);
			int num4 = sizes[num2];
			int num5 = sizes[num3];
			Board.Instance.Initialize(num4, num5);
			Board.Instance.MoveTilesIntoPlace(0f, 0.2f);
			openSpaces = new List<Pair>();
			for (int i = 0; i < num4; i++)
			{
				for (int j = 0; j < num5; j++)
				{
					Pair item = default(Pair);
					item.x = i;
					item.y = j;
					openSpaces.Add(item);
				}
			}
			int area = num4 * num5;
			SpawnPieces(light, area);
			SpawnPieces(dark, area);
		}
	}

	private void SpawnPieces(Army army, int area)
	{
		army.Reset();
		int num = (int)UnityEngine.Random.Range((float)area * 0.1f, (float)area * 0.25f);
		if (num < 2)
		{
			num = 2;
		}
		bool flag = false;
		List<int> list = new List<int>();
		list.Add(0);
		list.Add(1);
		list.Add(2);
		list.Add(3);
		list.Add(4);
		list.Add(5);
		int[] used = new int[6];
		for (int i = 0; i < num; i++)
		{
			int index = UnityEngine.Random.Range(0, list.Count);
			int num2 = list[index];
			if (num2 == 1 && !flag)
			{
				list.Remove(num2);
				flag = true;
			}
			used[num2]++;
			if (used[num2] == 6)
			{
				list.Remove(num2);
			}
			int index2 = UnityEngine.Random.Range(0, openSpaces.Count);
			Pair pair = openSpaces[index2];
			openSpaces.RemoveAt(index2);
			Vector3 position = Board.Instance.GetBoardPositionAtXY(pair.x, pair.y);
			army.PutPieceInPosition(num2, position);
		}
	}
}
