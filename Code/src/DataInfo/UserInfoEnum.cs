/*
 * Lists user record fields in a fixed order, from Id = 0 through head_pic = 23. Reordering the
 * members changes every later value.
 */
using System;

namespace Code.DataInfo
{
    public enum UserInfoEnum
    {
        Id,
        Name,
        Type,
        Sex,
        VoteWeight,
        Language,
        Nation,
        Job,
        Group,
        Brithday,
        education,
        us_graduate,
        major,
        region,
        religion,
        zhenghao,
        zuncheng,
        company,
        department,
        delegation,
        party,
        introduction,
        bFalg,
        head_pic
    };
}
