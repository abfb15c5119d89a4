using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes this object in place.
/// </summary>
public class ShakeEvent : MonoBehaviour
{
    /// <summary>
    /// Moves by random offsets up to amount each frame while time runs down by deltaTime x
    /// decrease, then goes back where it was.
    /// </summary>
    public void ShakeCamera(float time, float amount, float decrease)
    {
        StartCoroutine(E_Shake(time, amount, decrease));
    }

    IEnumerator E_Shake(float time, float amount, float decrease)
    {
        Vector3 origin = transform.localPosition;
        while (time > 0)
        {
            transform.localPosition = origin + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
            time -= Time.deltaTime * decrease;
            yield return null;
        }
        transform.localPosition = origin;
    }
}
