/*
 * Records each child renderer's shader names and render queues and writes them back by looking
 * shaders up by name. CollectData is run from the inspector menu to fill DataArray; LoadData
 * restores those values onto shared materials, and FxManager.LoadPrefab calls it after each prefab
 * load. LoadData2 does the same on per-renderer material copies.
 */
using System;
using UnityEngine;


public class RendererDataSave : MonoBehaviour
{
    public RendererData[] DataArray;


    #region Interface

    [ContextMenu("Collect Data")]
    public void CollectData()
    {
        // Index i in DataArray matches renderer i, and index j in the inner arrays matches
        // material slot j.
        Renderer[] comps = GetComponentsInChildren<Renderer>();
        DataArray = new RendererData[comps.Length];
        for (int i = 0; i < comps.Length; i++)
        {
            RendererData data = new RendererData();
            data.CompRenderer = comps[i];
            data.ShaderNames = new string[data.CompRenderer.sharedMaterials.Length];
            data.RenderQueue = new int[data.CompRenderer.sharedMaterials.Length];
            for (int j = 0; j < data.CompRenderer.sharedMaterials.Length; j++)
            {
                // Empty slots are skipped, leaving a null name and queue 0 in that slot.
                if (data.CompRenderer.sharedMaterials[j] == null)
                {
                    continue;
                }
                else
                {
                    data.ShaderNames[j] = data.CompRenderer.sharedMaterials[j].shader.name;
                    data.RenderQueue[j] = data.CompRenderer.sharedMaterials[j].renderQueue;
                }
            }

            DataArray[i] = data;
        }
    }

    [ContextMenu("LoadData")]
    public void LoadData()
    {
        // Expects each renderer's material count to match the one recorded by CollectData.
        for (int i = 0; i < DataArray.Length; i++)
        {
            Renderer renderer = DataArray[i].CompRenderer;
            for (int j = 0; j < renderer.sharedMaterials.Length; j++)
            {
                if (renderer.sharedMaterials[j] != null)
                {
                    // Shared materials are edited in place, so the change reaches every renderer
                    // using the same material.
                    renderer.sharedMaterials[j].shader = Shader.Find(DataArray[i].ShaderNames[j]);
                    renderer.sharedMaterials[j].renderQueue = DataArray[i].RenderQueue[j];
                }
            }
        }
    }

    [ContextMenu("LoadData2")]
    public void LoadData2()
    {
        for (int i = 0; i < DataArray.Length; i++)
        {
            Renderer renderer = DataArray[i].CompRenderer;
            // Reading materials gives this renderer its own material copies, so only this renderer
            // is changed.
            Material[] materials = renderer.materials;
            for (int j = 0; j < renderer.materials.Length; j++)
            {
                if (materials[j] != null)
                {
                    materials[j].shader = Shader.Find(DataArray[i].ShaderNames[j]);
                    materials[j].renderQueue = DataArray[i].RenderQueue[j];
                }
            }
        }
    }

    #endregion
}

[Serializable]
public class RendererData
{
    public Renderer CompRenderer;
    public string[] ShaderNames;
    public int[] RenderQueue;
}
