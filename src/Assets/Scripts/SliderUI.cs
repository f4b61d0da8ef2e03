/*
 * Loads a saved volume from a JSON file in the persistent data folder, shows it on a slider and a
 * percentage label, and pushes it into an audio mixer. Each slider change runs UpdateVolume, which
 * converts the value to decibels, refreshes the label and rewrites the file, so the stored value
 * follows the last change.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Audio;
using System.IO;
using UnityEngine.Events;

public class SliderUI : MonoBehaviour
{
    public Slider sliderZvuk;
    public TextMeshProUGUI textProZobrazeniZvuk;
    public AudioMixer mixer;
    public float volume;
    private string filePath;

    [System.Serializable]
    public class VolumeData
    {
        public float volume;
    }

    void Start()
    {
        filePath = Application.persistentDataPath + "/volumeData.json";
        // Without a file, the inspector value of volume is the starting level.
        if (File.Exists(filePath))
        {
            string json = File.ReadAllText(filePath);
            VolumeData data = JsonUtility.FromJson<VolumeData>(json);
            volume = data.volume;
        }

        // The slider is set before the listener is added, so this assignment does not call
        // UpdateVolume; the explicit call below applies the level to the mixer.
        sliderZvuk.value = volume;
        sliderZvuk.onValueChanged.AddListener(UpdateVolume);  
        UpdateText(volume);

        UpdateVolume(volume);
    }

    void UpdateVolume(float value)
    {
        volume = value;
        // Maps 0–100 onto -80..-15 dB, and Mathf.Lerp clamps: 50 gives -47.5 dB, and anything
        // above 100 stays at -15 dB.
        float volumeDb = Mathf.Lerp(-80f, -15f, volume / 100);
        mixer.SetFloat("Volume", volumeDb);  
        UpdateText(volume);
        SaveVolumeData(volume);

        Debug.Log("Volume updated to: " + value);
    }

    void UpdateText(float volume)
    {
        // Pads the label to three digits: 5 becomes "005%" and 42 becomes "042%". The int cast
        // truncates any fraction.
        if (volume < 10)
        {
            textProZobrazeniZvuk.text = "00" + ((int)volume).ToString() + "%";
        }
        else if (volume < 99)
        {
            textProZobrazeniZvuk.text = "0" + ((int)volume).ToString() + "%";
        }
        else
        {
            textProZobrazeniZvuk.text = ((int)volume).ToString() + "%";
        }
    }

    private void SaveVolumeData(float volume)
    {
        VolumeData data = new VolumeData { volume = volume };
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(filePath, json);
    }
}
