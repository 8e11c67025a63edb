/*
 * Turns the current time into a week number counted from a fixed Monday, saves it in UpdateEvent,
 * and picks that week's event by cycling through the QuestEventDefs. GetQuestGroupfromIndex reads
 * only the saved week, so UpdateEvent must run first.
 */
using System;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// A weekly event: weeks start on Monday 00:00 UTC and each week runs the next event of the
    /// QuestEventDefs in turn.
    /// </summary>
    public abstract class QuestEventsModule : Module<QuestEventsState>
    {
        private static readonly DateTime FirstMonday = new DateTime(1970, 1, 5, 0, 0, 0, DateTimeKind.Utc);

        public int SavedWeekIndex => State.SavedWeekIndex;

        public int GetWeekIndex(DateTime now)
        {
            // Floor puts times before FirstMonday in negative weeks: 10 days after it gives week
            // 1, and half a day before it gives -1.
            return (int)Math.Floor((now - FirstMonday).TotalDays / 7);
        }

        public virtual void UpdateEvent()
        {
            State.SavedWeekIndex = GetWeekIndex(ContainerHolder.Container.Resolve<SharedTime>().Now);
        }

        public int GetQuestGroupfromIndex()
        {
            var count = ContainerHolder.Container.Resolve<Definitions>().QuestEventDefs.Count;
            // The second modulo keeps a negative week in 0..count-1: the initial -1 with 3 defs
            // gives 2.
            return (State.SavedWeekIndex % count + count) % count;
        }

        public TimeSpan RemainTime(DateTime now)
        {
            // The start of the next week minus now: 3 days into a week leaves 4 days.
            return FirstMonday.AddDays((GetWeekIndex(now) + 1) * 7) - now;
        }
    }
}
