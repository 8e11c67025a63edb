using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The titles the player holds and the one shown under the name.
    /// </summary>
    public class PlayerTitlesModule : Module<PlayerTitlesModuleState>
    {
        private static Definitions Definitions => ContainerHolder.Container.Resolve<Definitions>();

        /// <summary>
        /// The title shown, or null for none.
        /// </summary>
        public PlayerTitleDef Title
        {
            get
            {
                PlayerTitleDef title;
                return State.Title != null && Definitions.PlayerTitleDefDict.TryGetValue(State.Title, out title) ? title : null;
            }
        }

        /// <summary>
        /// The unlocked titles in the order of their defs.
        /// </summary>
        public IEnumerable<PlayerTitleDef> GetUnlockedTitles()
        {
            return Definitions.PlayerTitleDefs.Where(x => State.UnlockedTitles.Contains(x.Id));
        }

        /// <summary>
        /// The titles not unlocked yet, in the order of their defs.
        /// </summary>
        public IEnumerable<PlayerTitleDef> GetLockedTitles()
        {
            return Definitions.PlayerTitleDefs.Where(x => !State.UnlockedTitles.Contains(x.Id));
        }

        /// <summary>
        /// Shows an unlocked title; throws for one that is not unlocked.
        /// </summary>
        public void SetTitle(string id)
        {
            if (id == null || !State.UnlockedTitles.Contains(id))
            {
                throw new ArgumentException("The title " + id + " is not unlocked");
            }
            State.Title = id;
        }

        public void RemoveCurrentTitle()
        {
            State.Title = null;
        }

        protected internal override void InitNewState()
        {
            State.UnlockedTitles = Definitions.PlayerTitleDefs.Where(x => x.UnlockedAtStart).Select(x => x.Id).ToList();
        }
    }
}
