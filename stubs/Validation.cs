// Stand-in for CSLA's Csla.Validation namespace: the rules RALRITIX.CoreLib adds and checks,
// written from its callers. Not CSLA itself.
using System;
using System.Collections.Generic;

namespace Csla.Validation
{
    public delegate bool RuleHandler(object target, RuleArgs e);

    /// <summary>The property a rule checks.</summary>
    public class RuleArgs
    {
        /// <summary>
        /// RuleArgs here holds only the property name, unlike CSLA's, which also carries a
        /// description and severity.
        /// </summary>
        public RuleArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; }
    }

    /// <summary>An object's rules and which of them are broken.</summary>
    [Serializable]
    public class ValidationRules
    {
        private readonly object _target;
        private readonly List<KeyValuePair<RuleHandler, RuleArgs>> _rules = new List<KeyValuePair<RuleHandler, RuleArgs>>();
        private readonly HashSet<RuleArgs> _broken = new HashSet<RuleArgs>();

        internal ValidationRules(object target)
        {
            _target = target;
        }

        internal bool IsValid
        {
            get { return _broken.Count == 0; }
        }

        public void AddRule(RuleHandler handler, string propertyName)
        {
            AddRule(handler, new RuleArgs(propertyName));
        }

        public void AddRule(RuleHandler handler, RuleArgs args)
        {
            _rules.Add(new KeyValuePair<RuleHandler, RuleArgs>(handler, args));
        }

        public void CheckRules()
        {
            CheckRules(null);
        }

        public void CheckRules(string propertyName)
        {
            foreach (KeyValuePair<RuleHandler, RuleArgs> rule in _rules)
            {
                if (propertyName != null && rule.Value.PropertyName != propertyName)
                    continue;
                if (rule.Key(_target, rule.Value))
                    _broken.Remove(rule.Value);
                else
                    _broken.Add(rule.Value);
            }
        }
    }

    /// <summary>Rules on string properties.</summary>
    public static class CommonRules
    {
        /// <summary>
        /// Unlike CSLA's CommonRules, these rules only return true or false and set no description
        /// when they fail.
        /// </summary>
        public static bool StringRequired(object target, RuleArgs e)
        {
            return !string.IsNullOrEmpty(Value(target, e));
        }

        public static bool StringMaxLength(object target, RuleArgs e)
        {
            return (Value(target, e) ?? string.Empty).Length <= ((MaxLengthRuleArgs)e).MaxLength;
        }

        private static string Value(object target, RuleArgs e)
        {
            return (string)target.GetType().GetProperty(e.PropertyName).GetValue(target);
        }

        public class MaxLengthRuleArgs : RuleArgs
        {
            public MaxLengthRuleArgs(string propertyName, int maxLength) : base(propertyName)
            {
                MaxLength = maxLength;
            }

            public int MaxLength { get; }
        }
    }
}
