/*
 * Defines two enums whose zero default is INSERT_OR_UPDATE and Undefined respectively.
 */
namespace UAManagement.CAbgleich
{
  public enum OPERATION
  {
    INSERT = 1,
    UPDATE = 2,
    INSERT_OR_UPDATE = 0,
    DELETE = 3,
  }

  public enum KontoTyp
  {
    Debitor = 1,
    Kreditor = 2,
    Sachkonto = 3,
    Undefined = 0,
  }
}
