using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Pirate boxes: opening one for keys (or free, or as a given box) draws one of its rewards
    /// and gives it with the box's bonus coins.
    /// </summary>
    public abstract class RouletteModule : Module<RouletteModuleState>
    {
        private const int BaitCount = 3;

        /// <summary>
        /// Raised whenever the player's keys change, from any source.
        /// </summary>
        public readonly ModuleEvent OnKeysChanged = new ModuleEvent();

        private MoneyModule _money;

        public int Keys => Money.GetAmount(MoneyType.Keys);

        private MoneyModule Money
        {
            get
            {
                if (_money == null)
                {
                    _money = ContainerHolder.Container.Resolve<MoneyModule>();
                    _money.OnChangeAmount.Subscribe(OnMoneyChanged);
                }
                return _money;
            }
        }

        /// <summary>
        /// Adds (or with a negative amount takes) keys; returns the keys held after.
        /// </summary>
        public int AddKeys(int amount, string source, string itemId)
        {
            Money.Add(MoneyType.Keys, amount);
            return Keys;
        }

        /// <summary>
        /// Opens the box for its keys, or for nothing when free. Null for an unknown box, too few
        /// keys, or free on a box that is not ForFree.
        /// </summary>
        public PirateBoxResult OpenBox(string boxId, bool free)
        {
            var box = GetBox(boxId);
            if (box == null || (free && !box.ForFree) || (!free && Keys < box.CostKeys))
            {
                return null;
            }
            if (!free)
            {
                Money.Add(MoneyType.Keys, -box.CostKeys);
            }
            return Open(box, free ? "Free" : "Shop");
        }

        /// <summary>
        /// Opens a box given to the player (level-up, event); the type names where it came from.
        /// Null for an unknown box.
        /// </summary>
        public PirateBoxResult OpenBoxTyped(string boxId, string type)
        {
            var box = GetBox(boxId);
            return box == null ? null : Open(box, type);
        }

        public PirateBoxChestDef GetBox(string boxId)
        {
            return ContainerHolder.Container.Resolve<Definitions>().PirateBoxChestDefs.Find(x => x.Id == boxId);
        }

        private PirateBoxResult Open(PirateBoxChestDef box, string source)
        {
            var container = ContainerHolder.Container;
            var rewardDefs = container.Resolve<Definitions>().ChestsRewardDefDict;
            var result = new PirateBoxResult { BonusSoft = box.BonusSoft };
            foreach (var id in box.RewardIds)
            {
                ChestsRewardDef reward;
                if (rewardDefs.TryGetValue(id, out reward))
                {
                    result.PossibleRewards.Add(reward);
                }
            }
            if (result.PossibleRewards.Count > 0)
            {
                var random = container.Resolve<RandomModule>();
                var index = Draw(random, result.PossibleRewards.Count);
                result.RewardIndices.Add(index);
                for (var i = 0; i < BaitCount; i++)
                {
                    result.BaitRewards.Add(result.PossibleRewards[Draw(random, result.PossibleRewards.Count)]);
                }
                container.Resolve<RewardsModule>().GiveReward(result.PossibleRewards[index], source, box.Id);
            }
            Money.Add(MoneyType.Soft, box.BonusSoft);
            return result;
        }

        private static int Draw(RandomModule random, int count)
        {
            return System.Math.Min((int)(random.Random() * count), count - 1);
        }

        private void OnMoneyChanged(MoneyType type, int amount)
        {
            if (type == MoneyType.Keys)
            {
                OnKeysChanged.Invoke();
            }
        }
    }
}
