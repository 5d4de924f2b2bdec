/*
 * Animates a menu item on selection using iTween: the item and its optional background, name,
 * download speed and UV objects move m_PopupDistance along their negative forward axis and back
 * when deselected. Start records both positions for each part, and the IsSelected setter plays
 * sounds, toggles the UV object, then WhenChanged starts the tweens. While selected the item, and
 * an independent background, sit under m_GrandParentTransform; WhenBack restores the parents only
 * after the return tween completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuItemPopup : MonoBehaviour {

    [SerializeField]
    public AudioSource m_EnterAudioEffect;
    [SerializeField]
    public AudioSource m_ExitAudioEffect;
    [SerializeField]
    public float m_PopupDistance = 2;
    [SerializeField]
    private float m_PopupDuration = 0.5f;
    [SerializeField]
    public Transform m_BackgoundImage;
    [SerializeField]
    public Transform m_VideoName;
    [SerializeField]
    public Transform m_DownloadSpeed;
    [SerializeField]
    public GameObject m_UV;
    [SerializeField]
    public Transform m_GrandParentTransform;
    [SerializeField]
    public Transform m_ParentTransform;
    [SerializeField]
    public Transform m_BackgroundImageParentTransform;
    [SerializeField]
    public bool m_IsItemBackgroundIndependent;
    /// <summary>
    /// World positions captured once in Start; if IsSelected is set before Start runs, every target
    /// is Vector3.zero.
    /// </summary>
    Vector3 startPosition;
    Vector3 popupPosition;
    Vector3 targetPosition;

    bool isSelected;
    Vector3 backgroundImageStartPosition;
    Vector3 backgroundImagePopupPosition;
    Vector3 backgroundImageTargetPosition;

    Vector3 videoNameStartPosition;
    Vector3 videoNamePopupPosition;
    Vector3 videoNameTargetPosition;

    Vector3 downloadSpeedStartPosition;
    Vector3 downloadSpeedPopupPosition;
    Vector3 downloadSpeedTargetPosition;

    Vector3 uvStartPosition;
    Vector3 uvPopupPosition;
    Vector3 uvTargetPosition;

    /// <summary>
    /// Write-only: each assignment replays the enter or exit sound and restarts the tweens, even
    /// when the value is unchanged.
    /// </summary>
    public bool IsSelected {
        set {
            isSelected = value;
            if (isSelected) {
                Enter();
            } else {
                Exit();
            }
            WhenChanged();
        }
    }

    // Use this for initialization
    void Start () {
        startPosition = transform.position;
        // With distance 2 and forward (0,0,1), the popup point is 2 units lower on z than the
        // start.
        popupPosition = transform.position - transform.forward * m_PopupDistance;
        if (m_BackgoundImage != null) {
            backgroundImageStartPosition = m_BackgoundImage.position;
            backgroundImagePopupPosition = m_BackgoundImage.position - m_BackgoundImage.forward * m_PopupDistance;
        }
        if (m_VideoName != null) {
            videoNameStartPosition = m_VideoName.position;
            videoNamePopupPosition = m_VideoName.position - m_VideoName.forward * m_PopupDistance;
        }
        if (m_DownloadSpeed != null) {
            downloadSpeedStartPosition = m_DownloadSpeed.position;
            downloadSpeedPopupPosition = m_DownloadSpeed.position - m_DownloadSpeed.forward * m_PopupDistance;
        }
        if (m_UV != null) {
            // The UV object starts hidden and is shown only while selected.
            m_UV.SetActive(false);
            uvStartPosition = m_UV.transform.position;
            uvPopupPosition = m_UV.transform.position - m_UV.transform.forward * m_PopupDistance;
        }
    }

    void Enter() {
        if (m_IsItemBackgroundIndependent && m_BackgoundImage != null) {
            // Setting Transform.parent keeps world position, so reparenting here does not disturb
            // the tween targets recorded in Start.
            m_BackgoundImage.parent = m_GrandParentTransform;
        }
        transform.parent = m_GrandParentTransform;

        if (m_EnterAudioEffect != null) {
            m_EnterAudioEffect.Play();
        }

        if (m_UV != null && !m_UV.activeInHierarchy) {
            m_UV.SetActive(true);
        }
    }

    void Exit() {
        if (m_ExitAudioEffect != null) {
            m_ExitAudioEffect.Play();
        }
        // The UV object is hidden at once on exit, although WhenChanged still tweens it back.
        if (m_UV != null && m_UV.activeInHierarchy) {
            m_UV.SetActive(false);
        }
    }

    void WhenChanged() {
        targetPosition = isSelected ? popupPosition : startPosition;
        // WhenBack fires on completion for both directions; it reparents back only after returning.
        iTween.MoveTo(transform.gameObject, iTween.Hash("position", targetPosition, "time", m_PopupDuration, "oncomplete", "WhenBack", "oncompletetarget", transform.gameObject));

        if (m_VideoName != null) {
            videoNameTargetPosition = isSelected ? videoNamePopupPosition : videoNameStartPosition;
            iTween.MoveTo(m_VideoName.gameObject, videoNameTargetPosition, m_PopupDuration);
        }

        if (m_DownloadSpeed != null) {
            downloadSpeedTargetPosition = isSelected ? downloadSpeedPopupPosition : downloadSpeedStartPosition;
            iTween.MoveTo(m_DownloadSpeed.gameObject, downloadSpeedTargetPosition, m_PopupDuration);
        }

        if (m_UV != null) {
            uvTargetPosition = isSelected ? uvPopupPosition : uvStartPosition;
            iTween.MoveTo(m_UV, uvTargetPosition, m_PopupDuration);
        }

        if (m_BackgoundImage != null) {
            backgroundImageTargetPosition = isSelected ? backgroundImagePopupPosition : backgroundImageStartPosition;
            // The background takes 0.05 s longer going out and 0.05 s less coming back: with the
            // default 0.5 s, that is 0.55 s and 0.45 s.
            iTween.MoveTo(m_BackgoundImage.gameObject, backgroundImageTargetPosition, isSelected ? m_PopupDuration + 0.05f : m_PopupDuration - 0.05f);
        }
    }

    void WhenBack() {
        // Also called when the pop-out tween completes; staying selected keeps the grandparent as
        // parent.
        if (isSelected) {
            return;
        }
        transform.parent = m_ParentTransform;
        // The background returns only if it was moved out as independent and has a parent to
        // return to.
        if (m_IsItemBackgroundIndependent && m_BackgoundImage != null && m_BackgroundImageParentTransform != null) {
            m_BackgoundImage.parent = m_BackgroundImageParentTransform;
        }
    }
}
