/*
 * ItsMe swaps this object for a MyPrefab copy at the same position and rotation.
 */
using UnityEngine;

public class ChildDestroy : MonoBehaviour {


    public GameObject MyPrefab;
    public void ItsMe()
    {
        Instantiate(MyPrefab, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
