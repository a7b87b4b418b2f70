using System.Collections.Generic;
using DevOne.Patterns;

/// <summary>
/// The skills the shop sells.
/// </summary>
public class SkillManager : Singleton<SkillManager>
{
    public List<SkillInfo> skills;

    public override void InitInAwake()
    {
    }
}
