namespace Task
{
	/// <summary>
	/// 点击类型 1.累计登陆 2.累计充值 3.游戏累计奔跑距离 4.完成任务总数
	/// </summary>
	public enum LTTaskType
	{
		/// <summary>
		/// Values start at 1 and are compared with taskType as integers.
		/// </summary>
		累计登陆 = 1,
		累计充值,
		游戏累计奔跑距离,
		完成任务总数,
	}
}
