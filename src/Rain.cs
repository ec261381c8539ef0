/*
 * Short falling effect. SetImage gives every child image the same sprite and a reset position with
 * a random offset, spin and speed. Update spins them and moves them down, and the object hides
 * itself after two seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Rain : MonoBehaviour
{
    float timer;
    List<Image> images = new List<Image>();
    List<float> speeds = new List<float>();
    List<Vector2> originalPos = new List<Vector2>();

    public void SetImage(Sprite sprite)
    {
        if (images.Count == 0)
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                images.Add(transform.GetChild(i).GetComponent<Image>());
                originalPos.Add(images[i].rectTransform.anchoredPosition);
            }
        }

        timer = 2;
        speeds.Clear();

        for (int i = 0; i < images.Count; ++i)
        {
            images[i].sprite = sprite;
            images[i].SetNativeSize();
            images[i].rectTransform.anchoredPosition = originalPos[i];
            // Integer Random.Range excludes the upper bound, giving speeds 10 to 14, angles 0 to
            // 359 and offsets -20 to 19 and -40 to 39.
            speeds.Add(Random.Range(10, 15));
            images[i].transform.eulerAngles = new Vector3(0, Random.Range(0, 360));
            images[i].rectTransform.anchoredPosition = new Vector2(images[i].rectTransform.anchoredPosition.x + Random.Range(-20, 20), images[i].rectTransform.anchoredPosition.y + Random.Range(-40, 40));
        }

        gameObject.SetActive(true);
    }

    private void Update()
    {
        for (int i = 0; i < images.Count; ++i)
        {
            // The image turns 10 degrees per frame, so spin speed follows the frame rate. Turning
            // about the up axis leaves local down vertical, so the fall stays straight.
            images[i].transform.Rotate(Vector3.up, 10);
            images[i].rectTransform.Translate(Vector3.down * Time.deltaTime * speeds[i]);
        }

        timer -= Time.deltaTime;
        if (timer < 0)
        {
            gameObject.SetActive(false);
        }
    }
}
