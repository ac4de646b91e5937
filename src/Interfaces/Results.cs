using System;
using torneTec.SystemDesk.Core;

#pragma warning disable 660,661

namespace torneTec.SystemDesk.Components.DiagramManager.Interfaces
{
	/// <summary>
	/// This struct transports the result of a check without throwing an exception.
	/// </summary>
	/// <remarks>
	/// To check whether a diagram process has been finished successfully, call the published check method of the diagram <see cref="TDiagram"/>
	/// before the firing of the diagram process.
	/// This check methods are returning a <see cref="DiagramCheckResult"/> struct. 
	/// These struct is consummable by a simple bool operators, so that the check result can be implicitly converted to a bool. 
	/// While the boolean value is false, the struct holds a <see cref="RawMessage"/> and an exception. 
	/// The <see cref="RawMessage"/> holds a reason for a failed check.
	/// If the check is successfull, the boolean value is true and <see cref="RawMessage"/> is null.
	/// bool + struct evaluates to bool 
	/// </remarks>
	public struct DiagramCheckResult
	{
		/// <summary>
		/// A null message means success. No operator looks at the exception.
		/// </summary>
		readonly RawMessage message;
		readonly Exception exception;

		/// <summary>
		/// Creates a <see cref="DiagramCheckResult"/> struct with a <see cref="RawMessage"/> and an exception.
		/// </summary>
		/// <param name="message">The <see cref="RawMessage"/> hold the reason for a failed check.</param>
		/// <param name="exception">returns the exception itself.</param>
		public DiagramCheckResult(RawMessage message, Exception exception)
		{
			this.message = message;
			this.exception = exception;
		}

		/// <summary>
		/// Returns the <see cref="RawMessage"/>.
		/// </summary>
		public RawMessage Message
		{
			get { return this.message; }
		}

		/// <summary>
		/// Returns the exception itself as type <see cref="Exception"/>.
		/// </summary>
		public Exception Exception
		{
			get { return this.exception; }
		}

		/// <summary>
		/// The implicit conversion of a returned <see cref="DiagramCheckResult"/> struct to a boolean value.
		/// </summary>
		/// <returns>
		/// True if the checkResult.message is null, else false.
		/// </returns>
		/// <remarks>
		/// Only this operator allow that a struct can be evaluate in a boolean expression.
		/// </remarks>
		public static implicit operator bool(DiagramCheckResult checkResult)
		{
			// Success depends only on the message. A result holding only an exception still
			// converts to true, and so does default(DiagramCheckResult).
			return checkResult.message == null;
		}

		/// <summary>
		/// Operator overloading for AND operations between DiagramCheckResults.
		/// </summary>
		/// <returns>
		/// DiagramCheckResult
		/// </returns>
		public static DiagramCheckResult operator &(DiagramCheckResult checkResult1, DiagramCheckResult checkResult2)
		{
			// Together with the true and false operators this enables a && b. There, b is
			// evaluated only when a succeeds, and the result is the first failure.
			if (checkResult1)
				return checkResult2;
			else
				return checkResult1;
		}

		/// <summary>
		/// Operator overloading for OR operations between DiagramCheckResults.
		/// </summary>
		/// <returns>DiagramCheckResult</returns>

		public static DiagramCheckResult operator |(DiagramCheckResult checkResult1, DiagramCheckResult checkResult2)
		{
			// Returns the first successful operand. When both fail, the first failure is kept and
			// the second one's message is dropped.
			if (checkResult1)
				return checkResult1;
			if (checkResult2)
				return checkResult2;

			return checkResult1;
		}

		/// <summary>
		/// Condition of a boolean expression that value the struct to true.
		/// </summary>
		/// <param name="checkResult">The checkresult of the check</param>
		/// <returns>true, if the message is null.</returns>
		public static bool operator true(DiagramCheckResult checkResult)
		{
			// The true and false operators must stay exact opposites, because && and || on this
			// struct rely on both.
			return checkResult.message == null;
		}

		/// <summary>
		/// Condition of a boolean expression that valued the struct to false.
		/// </summary>
		/// <param name="checkResult">The checkresult of the check</param>
		/// <returns>true, if check result is false.</returns>
		public static bool operator false(DiagramCheckResult checkResult)
		{
			return checkResult.message != null;
		}

	}
}
