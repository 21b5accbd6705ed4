/*
 * Sample product rows for a grid, shaped like OData verbose JSON: each row has a __metadata block
 * and __deferred links for its category, order details and supplier. Category, OrderDetails and
 * Supplier differ only in type name, and each holds a single Deferred uri. UnitPrice is a string,
 * not a number, so it needs parsing before any arithmetic.
 */
namespace UAWebCommon.Models;

public class Company
{
    public int Id { get; set; }

    public string Name { get; set; }
}

public class Metadata
{
    public string uri { get; set; }

    public string type { get; set; }
}

public class Deferred
{
    public string uri { get; set; }
}

public class Category
{
    public Deferred __deferred { get; set; }
}

public class OrderDetails
{
    public Deferred __deferred { get; set; }
}

public class Supplier
{
    public Deferred __deferred { get; set; }
}

public class IgGridExampleData
{
    public Metadata __metadata { get; set; }

    public int ProductID { get; set; }

    public string ProductName { get; set; }

    public int SupplierID { get; set; }

    public int CategoryID { get; set; }

    public string QuantityPerUnit { get; set; }

    public string UnitPrice { get; set; }

    public int UnitsInStock { get; set; }

    public int UnitsOnOrder { get; set; }

    public int ReorderLevel { get; set; }

    public bool Discontinued { get; set; }

    public Category Category { get; set; }

    public OrderDetails Order_Details { get; set; }

    public Supplier Supplier { get; set; }
}
