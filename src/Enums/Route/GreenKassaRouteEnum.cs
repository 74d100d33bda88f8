/*
 * Maps shift, money, ticket and report operations to v2 HTTP route templates held in Description
 * attributes. The query parts contain angle-bracket markers such as <string> and <date> where
 * values go.
 */
using System.ComponentModel;

namespace PrinterService.Enums.Route
{
    public enum GreenKassaRouteEnum
    {
        [Description("/api/v2/shift/open")]
        Open,
        [Description("/api/v2/shift/close")]
        Close,
        [Description("/api/v2/money")]
        Money,
        [Description("/api/v2/cashbox/tickets")]
        Tickets,
        [Description("/api/v2/report?type=<string>")]
        Report,
        [Description("/api/v2/tickets?fp=<string>&date=<date>&client_email=<client_email>")]
        TicketsDate,
        [Description("api/v2/tickets?period=<string>")]
        TiketsPeriod
    }
}
