/*
 * Extends ScrollRect so its scrollbars stay invisible and non-interactive until the content moves.
 * Each LateUpdate compares the content's anchored position with the last frame's; a switch from
 * still to moving fades every Image under the scrollbars in over 0.2 s, and a switch back fades
 * them out over crossFadeTime.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/*
  回弹滚动组件，显示滚动条
     */
public class ScrollRectExt : ScrollRect {
    private bool m_preContentPositionChanged = false;
    private bool m_contentPositionChanged = false;
    private float crossFadeTime = 0.4f;
    private Vector2 m_preContentAnchoredPosition = Vector2.zero;

    private void crossFadeImageAlpha(GameObject rootGameObject, float toAlpha, float duation) {
        // GetComponentsInChildren includes the root's own Image and skips inactive children by
        // default.
        var imageCpt = rootGameObject.GetComponentsInChildren<Image>();
        foreach (var cpt in imageCpt) {
            cpt.CrossFadeAlpha(toAlpha, duation, false);
        }
    }

    private void setImageAlpha(GameObject rootGameObject, float alpha) {
        var imageCpt = rootGameObject.GetComponentsInChildren<Image>();
        foreach (var cpt in imageCpt) {
            // Sets the renderer alpha directly, with no fade, so the bars start hidden.
            cpt.canvasRenderer.SetAlpha(alpha);
        }
    }

    private void Start() {
        base.Start();
        if (horizontalScrollbar != null) {
            horizontalScrollbar.interactable = false;
            setImageAlpha(horizontalScrollbar.gameObject, 0.0f);
        }
        if (verticalScrollbar != null) {
            verticalScrollbar.interactable = false;
            setImageAlpha(verticalScrollbar.gameObject, 0.0f);
        }

        m_preContentAnchoredPosition = content.anchoredPosition;
    }

    protected override void LateUpdate() {
        base.LateUpdate();
        // The flags tested here were set on earlier frames, so fades start one frame after motion
        // starts or stops.
        if (m_preContentPositionChanged && !m_contentPositionChanged) {
            OnContentPoisitionChangedEnd();
        }

        if (!m_preContentPositionChanged && m_contentPositionChanged) {
            OnContentPoisitionChangedStart();
        }

        m_preContentPositionChanged = m_contentPositionChanged;
        // Moving means the anchored position differs from the one stored last frame; the stored
        // position is then updated for the next comparison.
        m_contentPositionChanged = content.anchoredPosition != m_preContentAnchoredPosition;
        m_preContentAnchoredPosition = content.anchoredPosition;

    }

    private void OnContentPoisitionChangedStart() {
        if (horizontalScrollbar != null) {
            crossFadeImageAlpha(horizontalScrollbar.gameObject, 1.0f, 0.2f);
        }

        if (verticalScrollbar != null) {
            crossFadeImageAlpha(verticalScrollbar.gameObject, 1.0f, 0.2f);
        }
    }

    private void OnContentPoisitionChangedEnd() {
        if (horizontalScrollbar != null) {
            crossFadeImageAlpha(horizontalScrollbar.gameObject, 0.0f, crossFadeTime);
        }

        if (verticalScrollbar != null) {
            crossFadeImageAlpha(verticalScrollbar.gameObject, 0.0f, crossFadeTime);
        }
    }
}
