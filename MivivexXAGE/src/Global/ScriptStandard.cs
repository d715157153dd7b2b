#region Using directives

using System.Collections.Generic;

#endregion

namespace Mivivex.XAGE.Global
{
	[ProtoBuf.ProtoContract(ImplicitFields = ProtoBuf.ImplicitFields.AllPublic)]
	class ScriptStandard : Script
	{
		#region Pool Stuff

		/// <summary>
		/// The pool starts with capacity 20. The shell can turn pooling off through usePool.
		/// </summary>
		static QuickPool<ScriptStandard> pool = new QuickPool<ScriptStandard>(20);
		public static bool usePool = true;

		#endregion

		public ScriptStandard()
		{
			// Capacity 10 only avoids early regrowth. The list still grows past ten parameters.
			Paramaters = new List<Variable>(10);
		}

		/// <summary>
		/// Keeps the caller's list instance. Later calls to AddParameter or GetNextFromPool modify
		/// that list.
		/// </summary>
		public ScriptStandard(string scriptID, List<Variable> paramaters)
		{
			id = scriptID;
			Paramaters = paramaters;
		}

		public void AddParameter(string parameterID, string parameterType)
		{
			// The id gets the "$" prefix from Variable.GetNextFromPool if it lacks one.
			Paramaters.Add(Variable.GetNextFromPool(parameterID, parameterType));
		}

		/// <summary>
		/// If usePool is true, then this returns a script taken from the pool, otherwise a new script. Its parameters are cleared either way.
		/// </summary>
		public static ScriptStandard GetNextFromPool()
		{
			ScriptStandard script;
			
			if (usePool)
				script = pool.GetNewValidObject();
			else
				script = new ScriptStandard();

			// A pooled script may still hold parameters from its last use. Clearing them here
			// keeps them from leaking into the new run.
			script.Paramaters.Clear();
			return script;
		}
	}
}
