/*
 * DDE client subclass passing service and topic straight to DdeClient.
 */
using NDde.Client;
namespace Robot
{
    class RobotDDEclient :DdeClient
    {
        public RobotDDEclient(string service, string topic):base(service,topic)
        {          
        }    
    }
}
