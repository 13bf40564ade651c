/*
 * Asset for a random event: a title, a description, a minimum infamy value and its effects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DefaultNamespace.RandomEvents
{
    [CreateAssetMenu(fileName = "RandomEventData", menuName = "SoI/RandomEventData", order = 0)]
    public class RandomEventData : ScriptableObject
    {
        public string Title;
        public string Description;
        public int MinInfamyRequired;
        public List<Effect> Effects;
    }
}
