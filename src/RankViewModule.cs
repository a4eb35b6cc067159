/*
 * Builds the rank panel, asks the server for the score list when it opens, and fills the rows when
 * the GCScoreList answer arrives. onCreate wires the ScrollList's row callbacks and the close
 * button. onOpen sends the player's stored uuid, name and score as a CGScoreList. handleEvent,
 * registered through subscribeEvents, takes the answer's list and resets the row count, and the
 * ScrollList then asks onRefreshListItem for each row's text. onClose clears m_scrollList, which
 * is how handleEvent tells that the view has closed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ViewModuleExtention;
using Probuff;

/// <summary>
/// The rank list. Opening it sends the player's best score; the server's answer fills the list,
/// best first.
/// </summary>
public class RankViewModule : MonoBehaviour, EventObserver, Module, ViewModule
{
    private ScrollList m_scrollList;
    /// <summary>
    /// Replaced by the list from each answer rather than copied into; onRefreshListItem reads it by
    /// row index.
    /// </summary>
    private List<PlayerScore> m_allScores = new List<PlayerScore>();
    public GameObject onCreate()
    {
        GameObject root = Instantiate(Resources.Load("UI/UIRank")) as GameObject;
        Dictionary<string, GameObject> allGameObject = ViewTools.collectAllGameObjects(root);
        m_scrollList = allGameObject["ScrollView"].GetComponent<ScrollList>();
        m_scrollList.OnCreateListItem = onCreateListItem;
        m_scrollList.OnRefreshListItem = onRefreshListItem;

        ViewTools.subscribeButtonEvent(allGameObject["ButtonClose"], onButtonCloseClicked, true);
        return root;
    }

    public void onOpen()
    {
        PlayerScore playerScore = Singleton<GameApp>.getSingleton().PlayerScore;
        CGScoreList cgScoreList = new CGScoreList();
        cgScoreList.userUUID = playerScore.userUUID;
        cgScoreList.userName = playerScore.userName;
        cgScoreList.userScore = playerScore.userScore;
        MonoSingleton<HttpClient>.getSingleton().sendMessage(MessageIDs.CGScoreList, cgScoreList);
    }

    public void onClose()
    {
        m_scrollList = null;
    }

    private void onCreateListItem(GameObject rootGameObject, out object userData)
    {
        // Keeps the row's Text as its user data so that each refresh writes to it without
        // searching the row again.
        userData = ViewTools.collectAllGameObjects(rootGameObject)["TextRank"].GetComponent<Text>();
    }

    private void onRefreshListItem(ScrollList.ListItem listItem)
    {
        // listItem.Index is zero-based and the text adds one, so row 0 holding a score of 120
        // reads "1. name 120".
        PlayerScore score = m_allScores[listItem.Index];
        (listItem.UserData as Text).text = string.Format("{0}. {1} {2}", listItem.Index + 1, score.userName, score.userScore);
    }

    private void onButtonCloseClicked()
    {
        Singleton<ViewModuleManager>.getSingleton().closeView(getName());
    }

    public string getName()
    {
        return ViewModules.RankViewModule;
    }

    public void subscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(MessageIDs.GCScoreList, this);
    }

    public void handleEvent(EventObject eventObject)
    {
        // An answer that comes after the view has closed is dropped.
        GCScoreList gcScoreList = eventObject.m_eventData as GCScoreList;
        if (m_scrollList == null || gcScoreList == null)
        {
            return;
        }
        m_allScores = gcScoreList.allScores;
        // The count has to match m_allScores, because onRefreshListItem indexes that list directly
        // with each row's index.
        m_scrollList.ItemCount = m_allScores.Count;
        m_scrollList.forceRefreshAll();
    }
}
