/*
 * Watches keyboard text for a secret word and, when it is typed, slides a random image into view
 * and plays a random sound. The second audio source is paused for the duration and resumed after
 * the image slides back out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class WordTrigger : MonoBehaviour
{
    public Image sourceImage;
    public Sprite[] imageList;
    string typedWord = ""; 

    public AudioSource audioSource; 
    public AudioSource secondAudioSource; 
    public AudioClip[] soundList;
    Vector3 startPosition = new Vector3(0, 2000, 0); 
    Vector3 targetPosition = Vector3.zero;
    float moveDuration = 1.5f; 
    
    Image currentImage; 

    void Start()
    {
        sourceImage.enabled = false;
        sourceImage.rectTransform.anchoredPosition = startPosition;
    }

    void Update()
    {
        string inputChar = Input.inputString; 

        // Backspace drops the last buffered character and Enter clears the buffer; everything else
        // is appended.
        foreach (char c in inputChar)
        {
            if (c == '\b' && typedWord.Length > 0)
            {
                typedWord = typedWord.Substring(0, typedWord.Length - 1); 
            }
            else if (c == '\n' || c == '\r') 
            {
                typedWord = ""; 
            }
            else
            {
                typedWord += c; 
            }
        }

        // Contains matches the word anywhere in the buffer. Clearing the buffer afterwards keeps
        // one typing from firing again on the next frame.
        if (typedWord.Contains("sigma45")) 
        {
            StartCoroutine(ShowRandomImageAndPlaySound());
            typedWord = ""; 
        }
    }

    IEnumerator ShowRandomImageAndPlaySound()
    {
        Sprite randomImage = imageList[Random.Range(0, imageList.Length)];
        AudioClip randomSound = soundList[Random.Range(0, soundList.Length)];
        secondAudioSource.Pause();

        
        sourceImage.enabled = true;
        sourceImage.sprite = randomImage;
        audioSource.clip = randomSound;
        audioSource.Play();



        // The image slides for 1.5 s from y = 2000 to the origin, holds for 5 s, then slides back
        // for 1.5 s, about 8 s in all.
        yield return StartCoroutine(MoveUI(sourceImage.rectTransform, startPosition, targetPosition, moveDuration));

        yield return new WaitForSeconds(5f);

        yield return StartCoroutine(MoveUI(sourceImage.rectTransform, targetPosition, startPosition, moveDuration));

        sourceImage.enabled = false;
        audioSource.Stop();

        secondAudioSource.UnPause();
    }

    IEnumerator MoveUI(RectTransform rectTransform, Vector3 from, Vector3 to, float duration)
    {
        float elapsedTime = 0f;
        // Interpolates linearly by elapsed fraction. The loop ends before the fraction reaches 1,
        // so the final assignment snaps exactly to the target.
        while (elapsedTime < duration)
        {
            rectTransform.anchoredPosition = Vector3.Lerp(from, to, elapsedTime / duration);
            elapsedTime += Time.deltaTime;
            yield return null;
        }
        rectTransform.anchoredPosition = to;
    }

}
