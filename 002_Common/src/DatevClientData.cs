/*
 * Field-only records with no behavior. DatevClientData holds client and consultant numbers, an id,
 * a name and a DatevService array. DatevUserData holds profile fields. DatevService pairs a name
 * with its scope strings.
 */
using DavidHelperUtil;

namespace Common
{
        public class DatevClientData
        {
            public int client_number;
            public int consultant_number;
            public string id;
            public string name;
            public DatevService[] services;
        }


        public class DatevUserData
        {
            public string given_name;
            public string family_name;
            public string name;
            public string email;
            public bool email_verified;
            public bool is_member;
            public string account_id;
        }

        public class DatevService
        {
            public string name;
            public string[] scopes;
        }
    }
