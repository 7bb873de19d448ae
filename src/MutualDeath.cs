using UnityEngine;

public class MutualDeath : MonoBehaviour
{
    [SerializeField]
    private GameObject body;

    // Update is called once per frame
    void Update()
    {
        // Destroys this object once the body it watches has been destroyed.
        if (body == null)
            Destroy(gameObject);
    }
}
