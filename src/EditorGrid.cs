/*
 * Holds a grid cell size that Start resets to 1, even in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorGrid : MonoBehaviour
{
	float x,y,z;
	public float cell_size = 1.0f;
	void Start()
	{
		cell_size = 1.0f;
		x = y = z = 0.0f;
	}
}
