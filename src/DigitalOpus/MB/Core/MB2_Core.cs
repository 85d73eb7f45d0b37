/*
 * Shared enums and a progress callback for combining meshes and textures: lightmap UV handling,
 * validation and log levels, renderer kinds, which objects to combine, output targets and packing
 * algorithms.
 */
using UnityEngine;

namespace DigitalOpus.MB.Core
{
    public enum MB2_LightmapOptions
    {
        preserve_current_lightmapping,
        ignore_UV2,
        copy_UV2_unchanged,
        generate_new_UV2_layout,
    }

    public enum MB2_ValidationLevel
    {
        none,
        quick,
        robust
    }

    /// <summary>
    /// Ordered from least to most verbose, none through trace.
    /// </summary>
    public enum MB2_LogLevel
    {			
        none,
        error,
        warn,
        info,
        debug,
        trace
    }

    /// <summary>
    /// Receives a status message together with a progress value.
    /// </summary>
    public delegate void ProgressUpdateDelegate(string msg, float progress);

    public enum MB_RenderType
    {
        meshRenderer,
        skinnedMeshRenderer
    }

    public enum MB_ObjsToCombineTypes
    {
        prefabOnly,
        sceneObjOnly,
        dontCare
    }

    public enum MB_OutputOptions
    {
        bakeIntoPrefab = 0,
        bakeMeshsInPlace = 1,
        bakeTextureAtlasesOnly = 2,
        bakeIntoSceneObject = 3
    }

    public enum MB2_OutputOptions
    {
        bakeIntoSceneObject,
        bakeMeshAssetsInPlace,
        bakeIntoPrefab
    }   

	public enum MB2_PackingAlgorithmEnum
	{
		UnitysPackTextures,
		MeshBakerTexturePacker
	}

}
