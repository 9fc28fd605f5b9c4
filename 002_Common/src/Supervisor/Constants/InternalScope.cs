namespace Common.Supervisor.Constants
{
  // HINWEIS: Damit neue Scopes für die ACL-DB greifen, muss in der Datei
  // David.Desk/Common/AppUserControls/AppUserControls/SessionServiceProxy.cs
  // die TokenHelper-Eigenschaft InternalScopes ergänzt werden

  public static class InternalScope
  {
    public const string HofApp = "hofapp";
    public const string FahrerApp = "fahrerapp";
  }
}
