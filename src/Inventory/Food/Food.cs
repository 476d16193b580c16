/*
 * Asset menu data for one food type. The per-health getters spread nutrition and happiness across
 * the food's health.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Inventory.Food
{
    [CreateAssetMenu(fileName = "NewFood", menuName = "Data/Food")]
    public class Food : ScriptableObject
    {
        [Range(0, 60)] [SerializeField] private float health = 2;
        [Range(0, 2)] [SerializeField] private float nutritionalValue = .2f;
        [Range(0, 1)] [SerializeField] private float fatValue;
        [Range(0, 1)] [SerializeField] private float pooValue;
        [Range(0, 2)] [SerializeField] private float happinessValue;

        [SerializeField] private List<AudioClip> eatingNoises;

        public float Health => health;

        /// <summary>
        /// For example, the defaults of 0.2 nutrition and 2 health give 0.1 per unit.
        /// HappinessValue is divided by health in the same way.
        /// </summary>
        public float NutritionalValue => nutritionalValue / health;

        public float FatValue => fatValue;

        public float PooValue => pooValue;

        public float HappinessValue => happinessValue / health;

        public IReadOnlyList<AudioClip> EatingNoises => eatingNoises;
    }
}
