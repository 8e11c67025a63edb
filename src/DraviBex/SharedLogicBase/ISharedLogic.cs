/*
 * The logic's face: the player's id and modules looked up by type.
 */
using System;

namespace DraviBex.SharedLogicBase
{
    public interface ISharedLogic
    {
        Guid PlayerId { get; }

        T GetModule<T>() where T : class;
    }
}
