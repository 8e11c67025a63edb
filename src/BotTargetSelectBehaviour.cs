/*
 * Base for strategies that pick a bot's attack target from a list and adjust target points
 * relative to the bot's position.
 */
using System.Collections.Generic;
using Submarines;
using UnityEngine;

public abstract class BotTargetSelectBehaviour 
{
   public abstract Targetable SelectAttackTarget(List<Targetable> targets, PlayerController playerController);

   public abstract Vector3 TransformTargetPointForBot(Vector3 BotPos, Vector3 targetPointForModif, PlayerController source);
   
   public BotTargetSelectBehaviour ShallowCopy()
   {
       // The copy shares any reference fields with the original.
       return (BotTargetSelectBehaviour)this.MemberwiseClone(); 
   }
}
