/*
 * Evaluates assertion components found in the whole scene, on one object, or passed in directly,
 * and every overload ends in the array version. Outside debug builds it does nothing. Otherwise
 * each assertion counts a check and runs its action's comparison. On failure it is flagged and
 * logged as an exception whose message names the object, the property path and the comparison.
 */
using UnityEngine;
using UnityTest;


namespace UnityTest
{
	public static class Assertions
	{
		public static void CheckAssertions () 
		{
			// FindObjectsOfType returns components on active objects only.
			var assertions = Object.FindObjectsOfType(typeof(AssertionComponent)) as AssertionComponent[];

			CheckAssertions(assertions);
		}

		public static void CheckAssertions (AssertionComponent assertion) 
		{
			CheckAssertions(new AssertionComponent[]{ assertion });
		}

		public static void CheckAssertions (GameObject gameObject) 
		{
			CheckAssertions(gameObject.GetComponents<AssertionComponent>());
		}

		public static void CheckAssertions (AssertionComponent[] assertions) 
		{
			if(!Debug.isDebugBuild)
				return;

			foreach (var assertion in assertions)
			{
				++assertion.checksPerformed;
				var isTrueOperation = assertion.Action.Compare();

				if (!isTrueOperation)
				{
					assertion.hasFailed = true;
					var message = string.Empty;

					if (assertion.Action is ComparerBase)
					{
						var comparer = assertion.Action as ComparerBase;
						message = assertion.name + " assertion failed.\n(" + assertion.Action.go + ").";
						message += assertion.Action.thisPropertyPath + " " + comparer.compareToType;

						switch (comparer.compareToType)
						{
						case ComparerBase.CompareToType.CompareToObject:
							message += " (" + comparer.other + ").";
							message += comparer.otherPropertyPath + " failed.";
							break;

						case ComparerBase.CompareToType.CompareToConstantValue:
							message += comparer.ConstValue + " failed.";
							break;

						case ComparerBase.CompareToType.CompareToNull:
							message += " failed.";
							break;
						}
                    }
                    else
                    {
                        message = assertion.name + " assertion failed.\n(" + assertion.Action.go + ").";
                        message += assertion.Action.thisPropertyPath + " failed.";
                    }

                    // Logs the failure with the component as context instead of throwing, so the
                    // remaining assertions still run.
                    Debug.LogException(new AssertionException (message), assertion);
				}
			}
		}
	}
}
