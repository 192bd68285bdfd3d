using System;

/// <summary>
/// What can I say, it's an exception
/// </summary>
public class ReaderSettingsException : System.ApplicationException
{}
