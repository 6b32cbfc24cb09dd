/*
 * Holds the variables of a generation run in a lookup keyed by Id, filled from a generator context
 * at construction or later through AddVariable and AddRecyclingSequenceVariables. The dictionary
 * is created lazily, and ContainsVariable checks the field so that queries on an empty context do
 * not allocate it. The reset methods prune entries by their sequence flags, and lookups return
 * null for unknown Ids.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared
{
    /// <summary>
    /// Context of Variable
    /// This class will hold and manage all the variable of a document
    /// </summary>
    public class VariableContext
    {
        /// <summary>
        /// contains the variables used for the current generation
        /// </summary>
        private Dictionary<string, Variable> _variables;
        /// <summary>
        /// Every access through this property creates the dictionary if needed, so code below may
        /// index it without a null check.
        /// </summary>
        private Dictionary<string, Variable> Variables
        {
            get
            {
                if (this._variables == null)
                {
                    this._variables = new Dictionary<string, Variable>();
                }

                return this._variables;
            }
            set
            {
                this._variables = value;
            }
        }

        public bool ContainsVariable
        {
            get
            {
                return this._variables != null && this.Variables.Count > 0;
            }
        }

        public VariableContext()
        {
        }


        public VariableContext(GeneratorContext generatorContext)
        {
            if(generatorContext != null)
            {
                // Flattens the variables of every generator into one lookup; ToDictionary throws
                // if two variables share an Id or an Id is null.
                Variables = generatorContext.GetGenerators().SelectMany(p => p.Variables).ToDictionary(p => p.Id);
            }
        }

        public void AddRecyclingSequenceVariables(List<Generator> generators)
        {
            if (generators != null)
            {
                foreach (Generator generator in generators)
                {
                    this.AddRecyclingSequenceVariables(generator);
                }
            }
        }

        public void AddRecyclingSequenceVariables(Generator generator)    
        {
            if (generator != null && generator.ContainsVariable)
            {
                foreach (Variable variable in generator.Variables)
                {
                    // Only variables that are sequences and are not flagged as recycling are
                    // added; a later variable with the same Id replaces the earlier one.
                    if (variable is ISequenceVariable && (variable as ISequenceVariable).IsSequence && !(variable as ISequenceVariable).IsSequenceRecycling)
                    {
                        this.Variables[variable.Id] = variable; ;
                    }
                }
            }
        }

        /// <summary>
        /// Reset the variable context to remove variable context and content related to the sequence
        /// </summary>
        public void ResetSequences()
        {
            if (this.ContainsVariable)
            {
                // Iterates over a copy because removing from the dictionary while enumerating it
                // would throw. Non-sequence variables are dropped, so only sequence variables
                // survive.
                foreach (KeyValuePair<string, Variable> pair in new Dictionary<string, Variable>(this.Variables))
                {
                    if (!(pair.Value is ISequenceVariable) || !(pair.Value as ISequenceVariable).IsSequence)
                    {
                        this.Variables.Remove(pair.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Reset the variable context to remove variable context and content related to the recycling sequence
        /// </summary>
        public void ResetRecyclingSequences()
        {
            if (this.ContainsVariable)
            {
                foreach (KeyValuePair<string, Variable> pair in new Dictionary<string, Variable>(this.Variables))
                {
                    // Removes only sequence variables flagged as recycling; plain sequences and
                    // non-sequence variables stay.
                    if (pair.Value is ISequenceVariable && (pair.Value as ISequenceVariable).IsSequence && (pair.Value as ISequenceVariable).IsSequenceRecycling)
                    {
                        this.Variables.Remove(pair.Key);
                    }
                }
            }
        }

        public bool ContainsVariableId(string id)
        {
            // A null or empty id gives false before the dictionary is touched.
            return !string.IsNullOrEmpty(id) && this.ContainsVariable && this.Variables.ContainsKey(id);
        }

        public object GetExistingSequenceValue(string id)
        {
            // Returns null when the id is unknown or the variable is not a sequence variable.
            return !this.ContainsVariableId(id) || !(this.Variables[id] is ISequenceVariable) ? null : (this.Variables[id] as ISequenceVariable).SequenceValue;
        }

        public Variable GetVariable(string id)
        {
            return !this.ContainsVariableId(id) ? null : this.Variables[id];
        }

        public void AddVariable(Variable variable)
        {
            // Variables without an Id are ignored; an existing entry with the same Id is replaced.
            if (variable != null && !string.IsNullOrEmpty(variable.Id))
            {
                this.Variables[variable.Id] = variable;
            }
        }
    }

}
