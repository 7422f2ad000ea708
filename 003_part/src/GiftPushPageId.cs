/// <summary>
/// Lists gift-push pages with implicit values, starting at 0 for 无.
/// </summary>
public enum GiftPushPageId { 无,主界面,选人界面,选关界面,复活界面,结算界面}
