/*
 * Handles a player's death and return. Respawn starts a coroutine that freezes the victim, moves
 * the killer to the victim's spot, and shows a killed-by message with the killer's player id on
 * the victim's camera canvas. After four seconds it restores the canvas, places the victim at a
 * free respawn point and turns its components back on.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RespawnAfterTime: MonoBehaviour
{
    public void Respawn(GameObject killer)
    {
        StartCoroutine(enterDeathScreen(killer));
    }

    private IEnumerator enterDeathScreen(GameObject killer)
    {
        // Shooting and aim assist are switched off first so the dead player cannot act during the
        // wait; GetChild(1) needs at least two children.
        GetComponent<rayCastChecker>().enabled = false;
        GetComponent<AutoAimAssist>().enabled = false;
        transform.GetChild(1).GetComponent<CapsuleCollider>().enabled = false;
        // The killer's controller is switched off around the teleport, since an enabled
        // CharacterController can override a directly set position.
        killer.GetComponent<CharacterController>().enabled = false;

        killer.transform.position = transform.position;
        killer.GetComponent<CharacterController>().enabled = true;

        GetComponent<CharacterController>().enabled = false;
        GetComponent<StarterAssets.FirstPersonController>().enabled = false;
        CameraManager.Instance.GetMyCamera(gameObject).GetComponent<CanvasHolder>()._canvas.GetComponentInChildren<TextMeshProUGUI>().enabled = true ;
        TMPro.TextMeshProUGUI tmp = CameraManager.Instance.GetMyCamera(gameObject).GetComponent<CanvasHolder>()._canvas.GetComponentInChildren<TextMeshProUGUI>();
        // Appends the id to the label's current text; after the wait the label is reset to "killed
        // by" so ids do not pile up across deaths.
        tmp.text += " player: " + killer.GetComponent<ScoreKeeper>()._playerId.ToString();
        CameraManager.Instance.GetMyCamera(gameObject).GetComponent<CanvasHolder>()._canvas.GetComponentInChildren<Image>().enabled = false;

        yield return new WaitForSeconds(4f);
        CameraManager.Instance.GetMyCamera(gameObject).GetComponent<CanvasHolder>()._canvas.GetComponentInChildren<TextMeshProUGUI>().enabled = false;
        CameraManager.Instance.GetMyCamera(gameObject).GetComponent<CanvasHolder>()._canvas.GetComponentInChildren<TextMeshProUGUI>().SetText("killed by", true);
        CameraManager.Instance.GetMyCamera(gameObject).GetComponent<CanvasHolder>()._canvas.GetComponentInChildren<Image>().enabled = true;
        transform.GetChild(1).GetComponent<CapsuleCollider>().enabled = true;

        // The victim is moved while its CharacterController is still disabled and is only
        // re-enabled afterwards; it is marked alive and its replays are cleared before input
        // scripts come back.
        RespawnManager.Instance.Respawn(transform);

        GetComponent<CharacterController>().enabled = true;
        gameObject.GetComponent<Death>()._alive = true;
        gameObject.GetComponent<ActionReplay>().ClearReplays();

        GetComponent<AutoAimAssist>().enabled = true;
        GetComponent<rayCastChecker>().enabled = true;
        GetComponent<StarterAssets.FirstPersonController>().enabled = true;
    }
}
