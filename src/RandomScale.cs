/*
 * Once at Start, multiplies the existing local scale by a random factor between min and max.
 */
using UnityEngine;

public class RandomScale : MonoBehaviour
{
    public float minRelativeScale = 0.5f;
    public float maxRelativeScale = 1.5f;
    private void Start()
    {
        transform.localScale *= Random.Range(minRelativeScale, maxRelativeScale);
    }
}
