/*
 * A query rule whose user picks one value of an enum condition type: Conditions holds the choices
 * and Condition the current one. Initialize has to run before Condition is read, because it fills
 * Conditions and then selects the first entry. Each accepted change of Condition sets
 * IsInputAvailable from the attribute on that enum value. A non-generic interface view exposes the
 * same condition and list as plain objects for binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSM.Common;
using CSM.Common.Extensions;

namespace CSM.Application.Components
{
    /// <summary>
    /// Represents conditional database query rule
    /// </summary>
    /// <typeparam name="TColumnDefinition">Database column type</typeparam>
    /// <typeparam name="TCondition">Condition type</typeparam>
    public class DatabaseQueryConditionalRule<TColumnDefinition, TCondition> : DatabaseQueryRule<TColumnDefinition>,
        IDatabaseQueryConditionalRule
        where TColumnDefinition : DatabaseQueryColumnDefinition
        where TCondition : Enum
    {
        /// <summary>
        /// Condition container
        /// </summary>
        public List<TCondition> Conditions { get; } = new List<TCondition>();

        /// <summary>
        /// Current condition
        /// </summary>
        public TCondition Condition
        {
            get => _condition;
            set
            {
                // Returns early when SetProperty returns false, so OnConditionChanged runs only
                // when SetProperty returns true.
                if (!SetProperty(ref _condition, value))
                {
                    return;
                }

                OnConditionChanged(_condition);
            }
        }

        /// <summary>
        /// Constructs <see cref="DatabaseQueryConditionalRule{TColumnDefinition,TCondition}"/>
        /// </summary>
        /// <inheritdoc />
        public DatabaseQueryConditionalRule(TColumnDefinition columnDefinition) : base(columnDefinition)
        {
        }

        object IDatabaseQueryConditionalRule.Condition
        {
            get => Condition;
            // The cast throws InvalidCastException when the object is not a TCondition.
            set => Condition = (TCondition) value;
        }

        IEnumerable<object> IDatabaseQueryConditionalRule.Conditions => Conditions.Cast<object>();

        /// <inheritdoc />
        public override void Initialize()
        {
            base.Initialize();

            InitializeConditions();

            // First() throws when InitializeConditions added nothing, for example for an enum type
            // with no members.
            Condition = Conditions.First();
        }

        /// <summary>
        /// Populates <see cref="Conditions"/>
        /// </summary>
        protected virtual void InitializeConditions()
        {
            // Appends rather than replaces, so a second Initialize call would list each value
            // twice.
            Conditions.AddRange(EnumHelper.GetValues<TCondition>());
        }

        /// <summary>
        /// Handles <see cref="Condition"/> changing
        /// </summary>
        /// <param name="condition">New condition</param>
        protected virtual void OnConditionChanged(TCondition condition)
        {
            var attribute = condition.GetAttribute<DatabaseQueryRuleConditionInfoAttribute>();

            // A condition without the attribute leaves the input available.
            IsInputAvailable = attribute?.IsInputAvailable ?? true;
        }

        private TCondition _condition;
    }
}
