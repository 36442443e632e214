/*
 * Battle loading overlay that spawns one random character animation in Awake and, when disabled,
 * freezes the current frame into textured pieces. OnDisable renders every camera into a
 * screen-sized texture, gives it to each piece's material and rebuilds each piece's mesh from its
 * CustomMeshData. It then hides the character and moves the container under the object named
 * Canvas. CanCutAnimation lets a caller wait until the character's animation is nearly over.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLoadingFader : MonoBehaviour 
{
    public GameObject[] characters;
    public GameObject[] piecesScreen;
	public GameObject container;
    private GameObject character;

    private LoadingAnimationCharacter characterLoadingController;

    private bool _canCut = false;

	void Awake()
    {
        CreateRandomCharacter();

        SoundManager.instance.playEffect(SoundID.startLoadingBattle);
	}

    private void CreateRandomCharacter()
    {
        // Int Range excludes its upper bound, so any index from 0 to Length-1 can be chosen.
        int randomID = Random.Range(0, characters.Length);
        character = (GameObject)Instantiate(characters[randomID]);
        character.transform.parent = transform;
        character.transform.localScale = Vector3.one;
        character.transform.position = new Vector3(0f, 0f, 0f);
        characterLoadingController = character.GetComponent<LoadingAnimationCharacter>();
    }

    void OnDisable()
    {
        CutScreenshot();
        UpdateObjectsState();
    }

    private void CutScreenshot()
    {
        Texture2D backTexture = GetScreenshotTexture();

        for (int i = 0; i < piecesScreen.Length; i++)
        {
            CustomMeshData customMesh = piecesScreen[i].GetComponent<CustomMeshData>();
            MeshRenderer render = piecesScreen[i].GetComponent<MeshRenderer>();
            // Reading material gives this renderer its own material instance, so the shared
            // material's texture is left unchanged.
            render.material.mainTexture = backTexture;
            piecesScreen[i].GetComponent<MeshFilter>().mesh = CreateMeshFromData(customMesh);
        }
    }

    private Texture2D GetScreenshotTexture()
    {
        int w = Screen.width, h = Screen.height;
        RenderTexture tempRT = RenderTexture.GetTemporary(w, h, 24);
        RenderTexture.active = tempRT;

        List<Camera> sceneCameras = new List<Camera>(Camera.allCameras);

        foreach (Camera camera in sceneCameras)
        {
            // The field of view read before rendering is written back after the camera is detached
            // from the texture.
            float cameraFov = camera.fov;
            camera.targetTexture = tempRT;
            camera.Render();
            camera.targetTexture = null;
            camera.fov = cameraFov;
        }

        Texture2D tempTexture = new Texture2D(w, h, TextureFormat.ARGB32, false);
        // ReadPixels copies from the active render texture, which is why tempRT was made active
        // first. Apply uploads the pixels so the pieces' materials can use them.
        tempTexture.ReadPixels(new Rect(0, 0, w, h), 0, 0, false);
        tempTexture.Apply();

        // Clearing the active target before the release sends rendering back to the screen and
        // returns the temporary texture to Unity's pool.
        RenderTexture.active = null;
        RenderTexture.ReleaseTemporary(tempRT);

        return tempTexture;
    }

    private Mesh CreateMeshFromData(CustomMeshData customMesh)
    {
        Mesh tempMesh = new Mesh();
        tempMesh.name = "Custom mesh";
        tempMesh.vertices = customMesh.vertices;
        tempMesh.uv = customMesh.uvs;
        tempMesh.triangles = customMesh.triangles;
        tempMesh.RecalculateNormals();
        tempMesh.RecalculateBounds();
        return tempMesh;
    }

    private void UpdateObjectsState()
    {
        character.SetActive(false);
        container.transform.SetParent(GameObject.Find("Canvas").transform);
    }

    public bool CanCutAnimation()
    {
        return characterLoadingController.IsAnimationEnded();
    }
}
