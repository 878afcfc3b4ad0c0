/*
 * Copies the shaders assigned in the inspector into static fields, so other code can reach them
 * without a reference to this component.
 */
using UnityEngine;

public class RenderStaticScript : MonoBehaviour {

    public Shader ref_shaderGrey;
    public Shader ref_normalShader;
    public Shader ref_normalShaderOutline;
    public Shader ref_normalShaderSpecularRim;

    public static Shader SHADER_GREY;
    public static Shader SHADER_NORMAL;
    public static Shader SHADER_NORMAL_OUTLINE;
    public static Shader SHADER_RIM_SPECULAR;

    /// <summary>
    /// Awake runs before Start, so scene scripts reading these fields in Start see them already
    /// set.
    /// </summary>
    void Awake()
    {
        SHADER_GREY = ref_shaderGrey;
        SHADER_NORMAL = ref_normalShader;
        SHADER_NORMAL_OUTLINE = ref_normalShaderOutline;
        SHADER_RIM_SPECULAR = ref_normalShaderSpecularRim;
    }

	void Start () {
        
	}
	

	void Update () {
	
	}

}
