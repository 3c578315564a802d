/*
 * Runs named inactivity timers for a view and plays its UI panels in and out around the base
 * opening and closing sequences. Start builds one Timer per distinct name from the serialized
 * entries, and Update ticks them only while this view is current and the game is unpaused. A
 * finished timer raises its entry's OnTimerDone, the entry notifies this view as its observer, and
 * OnNotify passes the name to InactivityBehaviour, which by default restarts that timer. Show and
 * hide completions are counted so the base sequences wait until every panel has finished
 * animating.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class InactivityView : View
{
    /// <summary>
    /// A serialized timer entry that this view observes; it notifies with null arguments when its
    /// timer is done.
    /// </summary>
    [Serializable]
    public class InactivityTimerData : BaseSubject
    {
        [TypeSafeEnum(typeof(InactivityTimerName))]
        public string m_Name;
        public float m_Time;
        public bool m_IsEnabled = true;

        public void OnTimerDone()
        {
            this.NotifyObservers(null);
        }
    }

    public InactivityTimerData[] m_InactivityTimerData = null;
    public UIPanel[] m_UIPanels = null;

    /// <summary>
    /// One Timer per distinct name, null until Start and again after OnDestroy; the public reset
    /// methods check for null before using it.
    /// </summary>
    private Dictionary<string, Timer> m_InactivityTimers = null;
    /// <summary>The first entry of each name, which ticks that name's timer.</summary>
    private List<InactivityTimerData> m_TimerOwners = new List<InactivityTimerData>();
    /// <summary>
    /// Panels whose show animation has completed, minus those whose hide has completed; compared
    /// with the panel count to decide when the base sequences run.
    /// </summary>
    private int m_UIPanelsShowing = 0;

	protected override void Start ()
    {
        base.Start();

        this.m_InactivityTimers = new Dictionary<string, Timer>();
        if (this.m_InactivityTimerData != null)
        {
            // Start in-activity Timers based on TimersData
            foreach(InactivityTimerData timerData in this.m_InactivityTimerData) 
            {
                // Only the first entry with a given name creates, hooks and observes a timer;
                // later duplicates share it, and their own OnTimerDone is never subscribed.
                if (!this.m_InactivityTimers.ContainsKey(timerData.m_Name))
                {
                    this.m_InactivityTimers.Add(timerData.m_Name, new Timer(timerData.m_Time));
                    this.m_InactivityTimers[timerData.m_Name].m_OnDone += timerData.OnTimerDone;
                    this.m_InactivityTimers[timerData.m_Name].Start();
                    this.m_TimerOwners.Add(timerData);

                    timerData.RegisterObserver(this);
                }
            }
        }
    
        if (this.m_UIPanels != null)
        {
            foreach (UIPanel panel in this.m_UIPanels)
            {
                panel.m_AnimationDuration = 0.25f;
            }
        }
	}//EOM

    protected override void OnDestroy()
    {
        base.OnDestroy();

        if (this.m_InactivityTimers != null && this.m_InactivityTimerData != null)
        {
            // Walks every entry, duplicates included, so a shared timer is stopped once for each
            // entry that names it.
            foreach(InactivityTimerData timerData in this.m_InactivityTimerData)
            {
                this.m_InactivityTimers[timerData.m_Name].m_OnDone -= timerData.OnTimerDone;
                this.m_InactivityTimers[timerData.m_Name].Stop();

                timerData.UnregisterObserver(this);
            }
            this.m_InactivityTimers = null;
        }

        if (this.m_UIPanels != null && this.m_UIPanels.Length > 0)
        {
            foreach (UIPanel panel in this.m_UIPanels)
            {
                panel.PanelAnimationComplete = null;
            }
        }
   
        this.m_UIPanels = null;
    }//EOM

	protected virtual void Update ()
    {
        // Lets only test for inactivity timers being done if it's the current view!
        if (PauseManager.Instance.IsPaused ||
            FlowManager.Instance.CurrentView != this)
        {
            // Returning here leaves every timer unticked, so time spent paused or on another view
            // does not count toward inactivity.
            return;
        }

        if (this.m_InactivityTimers != null && this.m_InactivityTimerData != null)
        {
            // We need to check our timers to see which one has timed out
            // Timer will fire an event when it's done
            foreach(InactivityTimerData timerData in this.m_TimerOwners)
            {
                // A disabled timer is not ticked, so it holds its progress instead of resetting. A
                // timer is ticked once, through the entry that owns it.
                if (timerData.m_IsEnabled)
                {
                    this.m_InactivityTimers[timerData.m_Name].Update();
                }
            }
        }
	}//EOM

    public override void OnNotify(ISubject subject, object args)
    {
        base.OnNotify(subject, args);

        if (subject is InactivityTimerData)
        {
            InactivityBehaviour((subject as InactivityTimerData).m_Name);
        }
    }//EOM

    protected override void StartOpeningSequence()
    {
        ShowUIPanels();
    }//EOM

    protected override void StartClosingSequence()
    {
        HideUIPanels();
    }//EOM

    public void EnableInactivityTimer(string timerName, bool isEnabled = true)
    {
        // Sets the flag on every entry with the name, which keeps the owning entry's flag, the one
        // Update reads, in step; a name with no entry changes nothing.
        foreach(InactivityTimerData timerData in this.m_InactivityTimerData)
        {
            if (timerData.m_Name.Equals(timerName))
            {
                timerData.m_IsEnabled = isEnabled;
            }
        }
    }

    public void ResetInactivityTimer(string timerName)
    {
        try
        {
            if (this.m_InactivityTimers != null && this.m_InactivityTimers.ContainsKey(timerName) && this.m_InactivityTimers[timerName] != null)
            {
                // Start restarts the timer from its full time; an unknown name is ignored, and any
                // exception is sent to telemetry with its type, message and stack trace instead of
                // propagating.
                this.m_InactivityTimers[timerName].Start();
            }
        }
        catch (Exception e)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            data.Add("ExceptionType", e.GetType().ToString());
            data.Add("ExceptionMessage", e.Message);
            data.Add("ExceptionStackTrace", e.StackTrace);

            LandanoTelemetryWrapper.LogDebug("ResetInactivityTimer_HKN-33", data);
        }

    }//EOM

    public void SetNewTime(string timerName, float timerValue)
    {
        try
        {
            if (this.m_InactivityTimers != null && this.m_InactivityTimers.ContainsKey(timerName) && this.m_InactivityTimers[timerName] != null)
            {
                // Only StartTime changes; the timer is not restarted here, and any exception is
                // swallowed.
                this.m_InactivityTimers[timerName].StartTime = timerValue;
            }
        }
        catch (Exception) { } //No telemtery for minor issue
    }

    public void ResetAllInactivityTimers()
    {
        if (this.m_InactivityTimers != null)
        {
            foreach(Timer timer in this.m_InactivityTimers.Values)
            {
                timer.Start();
            }
        }
    }//EOM

    protected virtual void InactivityBehaviour(string timerName)
    {
        // By default a finished timer is simply restarted, so inactivity is measured again from
        // now; subclasses override this to act on the name.
        ResetInactivityTimer(timerName);
    }//EOM

    private void ShowUIPanels ()
    {
        if (this.m_UIPanels != null && this.m_UIPanels.Length > 0)
        {
            foreach (UIPanel panel in this.m_UIPanels)
            {
                // The callback is set only here, so hide completions reach OnShowUIPanelComplete
                // only for panels that were shown through this method.
                panel.PanelAnimationComplete = this.OnShowUIPanelComplete;
                panel.Show(true, true);
            }
        }
        else
        {
            base.StartOpeningSequence();
        }
    }//EOM

    private void HideUIPanels ()
    {
        if (this.m_UIPanels != null && this.m_UIPanels.Length > 0)
        {
            foreach (UIPanel panel in this.m_UIPanels)
            {
                panel.Hide(true, true);
            }
        }
        else
        {
            base.StartClosingSequence();
        }
    }//EOM

    /// <summary>
    /// Counts completions: with three panels, shows take the count to 1, 2, 3 and the third calls
    /// the base opening sequence; hides take it to 2, 1, 0 and the last calls the base closing
    /// sequence. The &gt;= and &lt;= tests also fire on any further callback beyond those bounds.
    /// </summary>
    private void OnShowUIPanelComplete (bool isHidden)
    {
        if (isHidden)
        {
            this.m_UIPanelsShowing--;
            if (this.m_UIPanelsShowing <= 0)
            {
                base.StartClosingSequence();
            }
        }
        else
        {
            this.m_UIPanelsShowing++;
            if (this.m_UIPanelsShowing >= this.m_UIPanels.Length)
            {
                base.StartOpeningSequence();
            }
        }
    }//EOM
}//EOC
