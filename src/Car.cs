using UnityEngine;

/// <summary>
/// The car the camera follows; its speed is how far it moved in the last frame, per second.
/// </summary>
public class Car : MonoBehaviour {
	Vector3 lastPosition;
	float speed;

	void Start () {
		lastPosition = transform.position;
	}

	void Update () {
		Vector3 d = transform.position - lastPosition;
		speed = Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z) / Time.deltaTime;
		lastPosition = transform.position;
	}

	public float GetSpeed()
	{
		return speed;
	}
}
