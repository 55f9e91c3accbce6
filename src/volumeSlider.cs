using UnityEngine;
using UnityEngine.UI;

public class volumeSlider : MonoBehaviour
{
    [SerializeField] private Slider slider;
    /// <summary>
    /// Expected to be wired to the slider's change event; each change applies the volume and stores
    /// the raw slider value, not the squared one.
    /// </summary>
    public void ChangeVolume(){

      AudioListener.volume = slider.value * slider.value;
      Save();
    }

    private void Save(){
        PlayerPrefs.SetFloat("soundVolume",slider.value);
    }
}
