/// <summary>
/// A payment back-end: the store billing (MobilePayments, reached through Payments), Facebook's
/// canvas payments (WebPayments) or SMS codes (SMSPayments).
/// </summary>
public interface IPayments
{
}
