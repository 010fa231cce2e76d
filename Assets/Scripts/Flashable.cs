using UnityEngine;

public class Flashable : MonoBehaviour {

  /// <summary>
  /// Loaded once for the class, by the first Start (the engine refuses loading while it creates
  /// the component), and shared as the source for every Flashable.
  /// </summary>
  static Material flashableMaterial;

	void Start () {
    if (flashableMaterial == null)
      flashableMaterial = Resources.Load("FlashableMaterial") as Material;
    // Accessing renderer.material gives each object its own instance, so flashing one doesn't
    // flash the others.
    renderer.material = flashableMaterial;
	}
  
  
  public void Flash()
  {
    // Ramps up over 0.05 s, holds until the 0.1 s delay, then fades over 0.05 s, 0.15 s in all.
    LeanTween.value(gameObject, (float f) =>{
            renderer.material.SetFloat("_FlashAmount", f);
    } , 0f, 1f, .05f);

    LeanTween.value(gameObject, (float f) =>{
            renderer.material.SetFloat("_FlashAmount", f);
    } , 1f, 0f, .05f).setDelay(0.1f);
  }


}
