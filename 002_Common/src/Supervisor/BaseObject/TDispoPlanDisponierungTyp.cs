/*
 * Eleven planning modes with explicit values 0 to 10, each name joining two kinds with Nach.
 * Auftrag has five targets, while Fahrzeug and Fahrzeugtyp have three each.
 */
using System;

namespace Common.Supervisor.BaseObject
{
  [Serializable()]
  public enum TDispoPlanDisponierungTyp
  {
    AuftragNachAuftrag = 0,
    AuftragNachFahrzeug = 1,
    AuftragNachFahrzeugtyp = 2,
    AuftragNachKeinfahrzeugtyp = 3,
    AuftragNachTour = 4,
    FahrzeugNachFahrzeug = 5,
    FahrzeugNachFahrzeugtyp = 6,
    FahrzeugNachKeinfahrzeugtyp = 7,
    FahrzeugtypNachFahrzeug = 8,
    FahrzeugtypNachFahrzeugtyp = 9,
    FahrzeugtypNachKeinfahrzeugtyp = 10
  }
}
