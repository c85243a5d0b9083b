/*
 * Exception that carries an assertion failure message, used when failed checks are logged.
 */
using System;

namespace UnityTest
{
	public class AssertionException : Exception
	{
		public AssertionException(string message)
			: base(message)
		{}
	}
}
