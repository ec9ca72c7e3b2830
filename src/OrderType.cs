/// <summary>
/// Kinds of item a customer order lists, as CustomOrder.orderItems holds them.
/// </summary>
public enum OrderType {Langos, Parek, Drink}
