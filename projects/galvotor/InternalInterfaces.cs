/*
 * Declares internal contracts for supplying an IState and for refreshing. IState reports
 * completion, returns a value and can be reset. The last contract exposes command text, a
 * connection object and a file definition.
 */
using galvotor.Library.DataProviders.Xml.Generic;
using galvotor.Library.DataReaders.Xml.Generic;

internal interface IStateProvider
{
	IState GetState();
}

internal interface IRefreshable
{
	void Refresh();
}

internal interface IState
{
	bool IsComplete();
	object GetValue();
	void Reset();
}

internal interface IDefinitionSource
{
	string GetCommandText();
	XmlGenericConnectionObject GetConnectionObject();
	XmlFileDefinition GetFileDefinition();
}
