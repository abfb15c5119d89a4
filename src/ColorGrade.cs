using UnityEngine;

/// <summary>
/// The grade shown over a combo line: 1 grade 1, 2 grade 3, 3 grade 5, 4 same colour.
/// </summary>
public class ColorGrade : MonoBehaviour
{
    public GameObject[] marks = new GameObject[4];

    public void ColorOn(int index)
    {
        for (int i = 0; i < marks.Length; i++)
        {
            marks[i].SetActive(i == index - 1);
        }
    }
}
