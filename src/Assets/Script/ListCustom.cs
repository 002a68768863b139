namespace AssemblyCSharp
{
  /// <summary>
  /// カスタム: 彼女の着せ替え (服・アイテム・髪色)
  /// </summary>
  public class ListCustom : ListPresent
  {
  }
}
