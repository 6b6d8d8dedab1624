/*
 * Slides the object left at _speed units per second each frame, and TileMove shifts a given object
 * 24 units right in local space.
 */
using UnityEngine;

public class Move_TileLoop : MonoBehaviour {

    public float _speed;

	// Use this for initialization
	void Start () {
	}

    void Update()
    {
        this.transform.Translate(Vector3.left * Time.deltaTime * _speed);
    }

    private void TileMove(GameObject _targetObj)
    {
        _targetObj.transform.localPosition += new Vector3(24, 0, 0);
    }
}
