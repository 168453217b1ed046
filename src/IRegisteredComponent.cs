/*
 * Implementers return a Type through GetRegisteredComponentBaseClassType, the only member
 * declared.
 */
using System;

public interface IRegisteredComponent
{

    Type GetRegisteredComponentBaseClassType();

}
