/*
 * Sets up a newly spawned player in Awake. It counts the player, registers it with PlayerManager
 * and takes the next free split-screen camera from CameraManager. The camera follows the player's
 * first child, and its CanvasHolder supplies the camera and crosshair objects that aiming uses.
 * The camera's layer chooses the layer of the player's fifth child, which holds the particles.
 */
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using StarterAssets;
public class BindCamera : MonoBehaviour
{
    public RuntimeAnimatorController _anim;
    
    private void Awake()
    {
        HandlePlayerSpawning.Instance.IncreasePlayerCount();
        PlayerManager.Instance.RegisterPlayer(this.gameObject);
        // Read after the increment, so ids are 1-based: the first player gets 1 and the second
        // gets 2.
        this.gameObject.GetComponent<ActionReplay>().playerID = HandlePlayerSpawning.Instance.GetPlayerCount();

        (GameObject, int) camAndID = CameraManager.Instance.getAvailableCamera();

        GameObject cm = camAndID.Item1;

        // The score id comes from CameraManager's own counter, which is separate from the replay
        // id above.
        GetComponent<ScoreKeeper>()._playerId = camAndID.Item2;

        cm.GetComponent<CinemachineVirtualCamera>().Follow = transform.GetChild(0).transform;
        gameObject.GetComponent<rayCastChecker>()._camera = cm.GetComponent<Camera>();

        GetComponent<FirstPersonController>().GroundLayers = LayerMask.GetMask("floor");
        gameObject.layer = LayerMask.GetMask("default");
        gameObject.transform.GetChild(1).gameObject.layer = LayerMask.GetMask("default");

        // Replaces the value set a few lines above, so the CanvasHolder camera is the one kept.
        gameObject.GetComponent<rayCastChecker>()._camera = cm.GetComponent<CanvasHolder>()._camera;
        gameObject.GetComponent<rayCastChecker>()._crosshair = cm.GetComponent<CanvasHolder>()._canvas.transform.GetChild(0).gameObject;
        gameObject.GetComponent<rayCastChecker>()._crosshair2 = cm.GetComponent<CanvasHolder>()._canvas.transform.GetChild(1).gameObject;
        cm.GetComponent<CanvasHolder>()._canvas.transform.GetChild(5).GetComponent<TextMeshProUGUI>().text = "Player Joins the Fight";

        // Must run before anything calls GetMyCamera for this player, such as ActionReplay's
        // recording and the spawn countdown text.
        CameraManager.Instance.AssignObjectToCamera(this.gameObject, cm);

        transform.GetChild(2).GetComponent<Animator>().runtimeAnimatorController = _anim;
        gameObject.GetComponent<AutoAimAssist>()._cam = cm.GetComponent<CanvasHolder>()._camera;
        AssignParticleLayers(cm.layer);
    }

    /// <summary>
    /// Camera layers 6 to 9 map to particle layers 11 to 14; e.g. a camera on layer 7 gives 12. Any
    /// other layer leaves the child's layer unchanged.
    /// </summary>
    private void AssignParticleLayers(int layer)
    {
        Transform trans = gameObject.transform.GetChild(4);

        int particleLayerOffset = 5;

        switch (layer)
        {
            case 6:
                trans.gameObject.layer = layer + particleLayerOffset;
                break;

            case 7:
                trans.gameObject.layer = layer + particleLayerOffset;
                break;

            case 8:
                trans.gameObject.layer = layer + particleLayerOffset;
                break;

            case 9:
                trans.gameObject.layer = layer + particleLayerOffset;
                break;

            default:
                break;
        }
    }
}
