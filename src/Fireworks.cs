/*
 * Shows child images at random as fireworks. Each burst picks a random child, places it wholly on
 * screen with a random translucent colour, and hides it again after up to two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Fireworks : MonoBehaviour
{
    public float delta = 2f;

    private float timer = 0;

    void Update()
    {
        timer += Time.deltaTime;
        // A burst starts only when the elapsed time modulo delta rounds to zero and at most
        // one firework is active. GetComponentsInChildren counts this object too and skips
        // inactive children, so a count below 3 means one firework or none.
        if (Mathf.Round(timer % delta) == 0)
            if (transform.GetComponentsInChildren<Transform>().GetLength(0) < 3)
            {
                StartCoroutine(SelectRandomFirework());
            }
    }

    private IEnumerator SelectRandomFirework()
    {
        int i = UnityEngine.Random.Range(0, transform.childCount);
        Transform firework = transform.GetChild(i);
        float timeSeconds = UnityEngine.Random.Range(0f, 2f);
        // Offsets from the screen centre are bounded by half the screen minus half the image. On a
        // 1024-wide screen with a 200-wide image, offsetX lies in -412..412.
        float offsetX = UnityEngine.Random.Range(-Screen.width * 0.5f + firework.GetComponent<RectTransform>().rect.width / 2, Screen.width * 0.5f - firework.GetComponent<RectTransform>().rect.width / 2);
        float offsetY = UnityEngine.Random.Range(-Screen.height * 0.5f + firework.GetComponent<RectTransform>().rect.height / 2, Screen.height * 0.5f - firework.GetComponent<RectTransform>().rect.height / 2);
        firework.position = new Vector2(Screen.width * 0.5f + offsetX, Screen.height * 0.5f + offsetY);
        firework.GetComponent<Image>().color = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 0.4f);
        firework.gameObject.SetActive(true);

        yield return new WaitForSeconds(timeSeconds);
        // Hides by index i, so the child chosen for this burst is the one turned off.
        transform.GetChild(i).gameObject.SetActive(false);
    }
}
