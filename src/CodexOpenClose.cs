/*
 * Toggles the codex panel, its top panel and a backdrop Image on each click, tracking the state in
 * isClosed, which starts closed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CodexOpenClose : MonoBehaviour
{
    private bool isClosed = true;
    [SerializeField] private GameObject codexPanel;
    [SerializeField] private Image panel;
    [SerializeField] private GameObject topPanel;

    public void OnCodexClicked()
    {
        if (isClosed == true)
        {
            panel.enabled = true;
            // A zero-length fade sets the backdrop's alpha at once instead of animating it.
            panel.DOFade(1, 0);

            topPanel.SetActive(true);

            codexPanel.SetActive(true);

            isClosed = false;
        }
        else if (isClosed == false)
        {
            panel.enabled = false;
            panel.DOFade(0, 0);

            topPanel.SetActive(false);

            codexPanel.SetActive(false);

            isClosed = true;
        }
    }   
}
