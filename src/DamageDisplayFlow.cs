using UnityEngine;

/// <summary>
/// Floating damage text that drifts upward and removes itself after one second.
/// </summary>
public class DamageDisplayFlow : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 1);
    }

    // Update is called once per frame
    void Update()
    {
        transform.position += transform.up * 0.3f * Time.deltaTime;
    }
}
