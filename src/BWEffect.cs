/*
 * Post-processes camera output through the Hidden/BWDiffuse shader, passing intensity as _bwBlend;
 * it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BWEffect : MonoBehaviour
{
    public float intensity;
    private Material material;

    void Awake()
    {
        material = new Material(Shader.Find("Hidden/BWDiffuse"));
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        // Zero intensity copies the frame unchanged and skips the material pass.
        if (intensity == 0)
        {
            Graphics.Blit(source, destination);
            return;
        }

        material.SetFloat("_bwBlend", intensity);
        Graphics.Blit(source, destination, material);
    }
}
