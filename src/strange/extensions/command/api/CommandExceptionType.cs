namespace strange.extensions.command.api
{
	/// <summary>
	/// Values are implicit: NULL_BINDING is 0 and BAD_CONSTRUCTOR is 1.
	/// </summary>
	public enum CommandExceptionType
	{
		/// <summary>
		/// Determines that there was no supplied binding for schedule/event
		/// </summary>
		NULL_BINDING,

		/// <summary>
		/// Indicates a command that was not provided a constructor
		/// </summary>
		BAD_CONSTRUCTOR
	}
}
