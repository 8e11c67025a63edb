/*
 * Holds the list of bot entries; it stays null until assigned.
 */
using System.Collections.Generic;

namespace PlanetCommanderPlugin.DataTypes
{
    public class RequestBots
    {
        public List<BotClientData> BotDatas;
    }
}
