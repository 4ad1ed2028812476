/*
 * Quest tab that keeps a pool of QuestUIElement rows under a container. Initialize first grows the
 * pool to at least the number of active quests, then binds the first rows to quests and hides the
 * rest. The pool never shrinks, so rows are reused across calls. Clicks from bound rows are raised
 * again as OnQuestClick with the quest id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QuestTabUIView : MonoBehaviour, IQuestTabView
{
    [SerializeField] private GameObject requirementsLocked;
    [SerializeField] private QuestUIElement questElementPrefab;
    [SerializeField] private Transform questsContainer;
    [SerializeField] private ScrollRect scrollRect;

    public List<QuestUIElement> QuestUIs { get; private set; }

    public QuestTabId Id => QuestTabId.Quests;

    public event Action<int> OnQuestClick;

    public void Open()
    {
        this.SetActive(true);
    }

    public void Close()
    {
        this.SetActive(false);
    }

    public void Initialize(IReadOnlyList<IActiveQuestModel> activeQuests)
    {
        CreateMissingInstances(activeQuests);
        UpdateInstances(activeQuests);
    }

    public void SetMissingRequirementsActive(bool active)
    {
        requirementsLocked.SetActive(active);
    }

    public void ResetScroll()
    {
        // A normalized position of 1 is the top of the vertical scroll.
        scrollRect.verticalNormalizedPosition = 1;
    }

    private void CreateMissingInstances(IReadOnlyList<IActiveQuestModel> quests)
    {
        if (QuestUIs == null)
        {
            QuestUIs = new List<QuestUIElement>(quests.Count);
        }

        // Zero or negative when rows are left over from an earlier call, and the loop then adds
        // nothing; for example, 5 rows and 3 quests give -2.
        int missingUiInstancesCount = quests.Count - QuestUIs.Count;
        for (int i = 0; i < missingUiInstancesCount; i++)
        {
            QuestUIs.Add(Instantiate(questElementPrefab, questsContainer));
        }
    }

    private void UpdateInstances(IReadOnlyList<IActiveQuestModel> quests)
    {
        int questsCount = quests.Count;
        for (int i = 0; i < QuestUIs.Count; i++)
        {
            IActiveQuestModel questModel = null;
            if (i < questsCount)
            {
                questModel = quests[i];
            }

            QuestUIElement ui = QuestUIs[i];
            // Unsubscribing first keeps a reused row from firing twice after repeated Initialize
            // calls, and leaves hidden rows with no handler.
            ui.OnQuestClick -= RaiseQuestClick;
            if (i < questsCount)
            {
                ui.Setup(questModel);
                ui.OnQuestClick += RaiseQuestClick;
            }

            ui.SetActive(i < questsCount);
        }
    }

    private void RaiseQuestClick(int id)
    {
        OnQuestClick(id);
    }
}
